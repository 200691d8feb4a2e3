/// <summary>
/// Callback signature that receives one string identifier and returns nothing.
/// </summary>
public delegate void DataArrivedCallback (string facebookID);
