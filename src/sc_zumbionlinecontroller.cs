/*
 * Takes a yaw angle and target position from the setzumbistuff RPC. After Update, it sets the
 * rotation directly and eases the position toward the target.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_zumbionlinecontroller : MonoBehaviour
{
    public float posmulti;
    public int yang;
    public Vector3 posissao;
    public sc_zumbionlinecontroller()
    {
        posmulti = 10;
    }

    public virtual void Start()
    {
        posissao = this.transform.position;
        // Only the owner's instance sets enabled to true; other instances keep their current
        // enabled state.
        if (this.networkView.isMine)
            this.enabled = true;
    }

    public virtual void LateUpdate()
    {
        var eulerAngles = this.transform.eulerAngles;
        // Only the y Euler angle is replaced, keeping x and z, and the integer yang snaps the yaw
        // without smoothing.
        eulerAngles.y = this.yang;
        this.transform.eulerAngles = eulerAngles;
        // Each frame moves deltaTime times posmulti of the remaining distance.
        this.transform.Translate((this.posissao - this.transform.position) * Time.deltaTime * this.posmulti, Space.World);
    }

    [RPC]
    public virtual void setzumbistuff(int RPCyang, Vector3 RPCpos)
    {
        this.yang = RPCyang;
        this.posissao = RPCpos;
    }

    public virtual void Main()
    {
    }
}
