/*
 * Applies the jetpack described by the static TransmetedInfo to the player. It replaces
 * JetpackHolder's children with a copy of the jetpack mesh, then copies handling, boost speed and
 * tank size onto ControlSystem and EUStat.
 */
using System;
using UnityEngine;

[Serializable]
public class SetTransmitedInfo : MonoBehaviour
{
    public ControlSystem ControlSystem;
    public GameObject JetpackHolder;
    public JetpackXmlManager JetpackXmlManager;
    public EUStat EUStat;

    public virtual void SetInfo()
    {
        int jetpackInUse = JetpackXmlManager.JetpackDB.InUse;
        foreach (Transform child in JetpackHolder.transform)
        {
            Destroy(child.gameObject);
        }

        GameObject carcasa = Instantiate(
            TransmetedInfo.JetpackMesh,
            JetpackHolder.transform.position,
            TransmetedInfo.JetpackMesh.transform.rotation,
            JetpackHolder.transform);
        carcasa.layer = 0;
        carcasa.transform.localScale = new Vector3(1, 1, 1);
        ControlSystem.RB.drag = TransmetedInfo.Handling;
        ControlSystem.SpringForce = TransmetedInfo.BoostSpeed;
        EUStat.TankSize = TransmetedInfo.TankSize;
        // The rigidbody is made non-kinematic only after drag and spring force have been set.
        ControlSystem.RB.isKinematic = false;
    }

}
