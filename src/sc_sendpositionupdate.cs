/*
 * Sends this object's position to the other network peers through the updateposition RPC, about
 * sendrate times per second, while senddata is true.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_sendpositionupdate : MonoBehaviour
{
    public float sendrate;
    public float dataconter;
    public bool senddata;
    public sc_sendpositionupdate()
    {
        this.sendrate = 10;
        this.senddata = true;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (this.senddata)
        {
            // The counter grows by 1000 per second times sendrate. For example, sendrate 10 at
            // deltaTime 0.02 adds 200 per frame and first passes 1000 on the sixth frame.
            this.dataconter += 1000 * this.sendrate * Time.deltaTime;
            if (this.dataconter > 1000)
            {
                this.networkView.RPC("updateposition", RPCMode.Others, new object[] { this.transform.position });
                // Resetting to zero drops any overshoot, so sends come slightly less often than
                // sendrate.
                this.dataconter = 0;
            }
        }
    }

    public virtual void Main()
    {
    }
}
