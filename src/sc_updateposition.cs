/*
 * Stores positions received through the updateposition RPC and eases the object toward the latest
 * one each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_updateposition : MonoBehaviour
{
    public Vector3 posissao;
    public float posmulti;
    public sc_updateposition()
    {
        this.posmulti = 10;
    }

    public virtual void Start()
    {
        // The first target is the current position, so the object stays put until an RPC arrives.
        this.posissao = this.transform.position;
    }

    public virtual void Update()
    {
        // Each frame covers deltaTime times posmulti of the remaining gap, so motion slows near
        // the target.
        this.transform.Translate((this.posissao - this.transform.position) * Time.deltaTime * this.posmulti, Space.World);
    }

    [RPC]
    public virtual void updateposition(Vector3 RPCposition)
    {
        this.posissao = RPCposition;
    }

    public virtual void Main()
    {
    }
}
