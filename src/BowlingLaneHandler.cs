/*
 * At Start, builds one holder object per BowlingLaneData, placed at the lane position and named
 * with its index. Under it sit two box colliders that split the lane along z: an oil area at the
 * lower-z end and a hook area at the higher-z end, each with its own physic material. Sizes come
 * from scaling a default unit BoxCollider. Both boxes sit half their height below the lane
 * position, so their top faces lie at its y, and every created object takes this component's
 * layer.
 */
using UnityEngine;

[System.Serializable]
public class BowlingLaneData
{
    public Vector3 _Position = new Vector3(0,0,0);
    /// <summary>
    /// Full lane size; x is the width, y the collider thickness, and z the length split between the
    /// two areas.
    /// </summary>
    public Vector3 _Dimension = new Vector3(1.56f, 1, 19.207f);
    /// <summary>
    /// Share of the z length given to the oil area; the hook area takes the rest.
    /// </summary>
    public float _OilMarkRatio = 0.8f;
    public PhysicMaterial _OilAreaPhyMaterial;
    public PhysicMaterial _HookAreaPhyMaterial;
}

public class BowlingLaneHandler : MonoBehaviour 
{
    public BowlingLaneData[] _BowlingLanes;
	// Use this for initialization
	void Start () 
    {	
        for(int i=0;i<_BowlingLanes.Length;i++)
        {
            CreateBowlingLaneWithData(_BowlingLanes[i],i);
        }
	}

    private void CreateBowlingLaneWithData(BowlingLaneData laneData, int laneNumber)
    {
        GameObject tLaneHolder = new GameObject();
        tLaneHolder.name = "BowlingLane_" + laneNumber;
        tLaneHolder.transform.position = laneData._Position;
        tLaneHolder.layer = gameObject.layer;

        //Create oil area
        GameObject tOilMark = new GameObject();
        tOilMark.name = "OilArea_" + laneNumber;
        BoxCollider tOilMarkCollider = tOilMark.AddComponent<BoxCollider>();
        
        tOilMarkCollider.material = laneData._OilAreaPhyMaterial;
        tOilMark.transform.localScale = new Vector3(laneData._Dimension.x, laneData._Dimension.y, laneData._Dimension.z * laneData._OilMarkRatio);
        Vector3 tOffset = new Vector3(0, -laneData._Dimension.y * 0.5f, laneData._Dimension.z * laneData._OilMarkRatio);
        // With the default length 19.207 and ratio 0.8, the oil box is 15.366 long and centred at
        // z -1.921, spanning -9.604 to 5.762 from the lane position. The hook box below is 3.841
        // long and centred at 7.683, filling 5.762 to 9.604, so the two meet end to end.
        tOffset.z = -((1-laneData._OilMarkRatio)*laneData._Dimension.z) / 2;
        tOilMark.transform.position = laneData._Position + tOffset;
        tOilMark.transform.parent = tLaneHolder.transform;
        tOilMark.layer = gameObject.layer;


        //Create hook area
        GameObject tHookMark = new GameObject();
        tHookMark.name = "HookArea_" + laneNumber;
        BoxCollider tHookMarkCollider = tHookMark.AddComponent<BoxCollider>();
        tHookMarkCollider.material = laneData._HookAreaPhyMaterial;
        tHookMark.transform.localScale = new Vector3(laneData._Dimension.x, laneData._Dimension.y, laneData._Dimension.z * (1 - laneData._OilMarkRatio));
        tOffset = new Vector3(0, -laneData._Dimension.y * 0.5f, 0);
        tOffset.z = laneData._OilMarkRatio * laneData._Dimension.z / 2;
        tHookMark.transform.position = laneData._Position + tOffset;
        tHookMark.transform.parent = tLaneHolder.transform;


        tHookMark.layer = gameObject.layer;
    }
}
