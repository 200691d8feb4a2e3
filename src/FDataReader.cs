/*
 * Drives one asynchronous read per user through Idle, Reading, Failed and Finished states.
 * Subclasses send a request in ReadData and report back through ReadDataFailed or
 * ReadDataFinished, while the owner calls Update every frame to start or retry the read.
 */
using UnityEngine;

public class FDataReader
{
    enum eDataStatus
    {
        Idle,
        Reading,
        Failed,
        Finished
    }
    
    const float DefaultReadingTime = 5;

    public DataArrivedCallback DataCallback;
    private eDataStatus DataStatus;
    /// <summary>
    /// Starts at 0, so the first Update from Idle reads at once. After a failure it holds the
    /// 5-second retry delay.
    /// </summary>
    private float DataStatusTimer;
    
    public FDataReader(string facebookID)
    {
        FacebookID = facebookID;
        DataStatus = eDataStatus.Idle;
    }
    
    public string FacebookID
    {
        get;
        private set;
    }
    
    /// <summary>
    /// Overrides call this before sending their request, because the Reading state stops Update
    /// from sending a second one.
    /// </summary>
    protected virtual void ReadData()
    {
        DataStatus = eDataStatus.Reading;
    }
    
    protected virtual void ReadDataFailed()
    {
        DataStatus = eDataStatus.Failed;
        DataStatusTimer = DefaultReadingTime;
    }
    
    protected virtual void ReadDataFinished()
    {
        DataStatus = eDataStatus.Finished;
        
        if (DataCallback != null)
        {
            DataCallback(FacebookID);
            DataCallback = null;
        }
    }

    internal void Update(float ellapsedTime)
    {
        if (DataStatus == eDataStatus.Idle || DataStatus == eDataStatus.Failed)
        {
            DataStatusTimer -= ellapsedTime;
            if (DataStatusTimer <= 0)
                ReadData();
        }
    }
}
