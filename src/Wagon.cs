/*
 * Drives one wagon of a chain. Start mounts a copy of each turret prefab on its matching position
 * and puts a connector on each forward connect point. Update pulls the wagon in behind
 * ForwardWagon, turns it toward that wagon's back point, and steps through a looping timeline that
 * switches turrets on and off. Turrets start enabled, and the timeline clock runs, only on the
 * wagon flagged IsCurent.
 */
using UnityEngine;
using System.Linq;



public class Wagon : MonoBehaviour 
{
    public Turret[] TurretList;
	public Transform[] PositionList;
	public Transform ForwardPoint;
    public Transform BackPoint;

	public Wagon ForwardWagon;

    public WagonActionElmnt[] TimeLine;

    public Transform BackConnect;
    public Transform[] ForwardConnect;

    public GameObject Connector;

    public bool IsCurent;
    private int CurrentAction;
    private float timer;

    public float MoveSmoosh = 2.5f;
    public float RotateSmoosh = 5.0f;

    // Use this for initialization
	void Start () 
	{
        int i;
        // With 4 turrets and 3 positions, only the first 3 are instantiated, and the fourth entry
        // stays a prefab.
        int count = Mathf.Min(TurretList.Length, PositionList.Length);

        for (i = 0; i < count; i++)
        {
            // The prefab entry is replaced by its instance, so timeline indexes act on the spawned
            // turrets.
            TurretList[i] = Instantiate(TurretList[i].gameObject).GetComponent<Turret>();

            TurretList[i].transform.parent = PositionList[i];

            TurretList[i].transform.localScale = Vector3.one;
            TurretList[i].transform.localPosition = Vector3.zero;
            TurretList[i].transform.localRotation = Quaternion.identity;

            TurretList[i].enabled = IsCurent;
        }

        foreach (var connect in ForwardConnect)
        {
            GameObject wagonConnect = Instantiate(Connector);
            wagonConnect.transform.parent = connect;
            wagonConnect.transform.localPosition = Vector3.zero;
            wagonConnect.transform.localScale = Vector3.one;

            WagonConnect conn = wagonConnect.GetComponent<WagonConnect>();
            // Gives each connector a reference back to this wagon.
            conn.wagon = this;
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (ForwardWagon)
		{
            Vector3 _targRotPoint = ForwardWagon.BackPoint.position;

			// The target lies behind the forward wagon by its back-point distance plus our
			// front-point distance, so the two points meet; distances 2 and 1.5 give 3.5 units.
			Vector3 _destination = ForwardWagon.transform.position - ForwardWagon.transform.forward * (ForwardWagon.BackPoint.localPosition.magnitude + ForwardPoint.localPosition.magnitude);
			// Each frame closes a MoveSmoosh * deltaTime fraction of the gap, so the wagon trails
			// and catches up.
			base.transform.position = Vector3.Lerp(base.transform.position, _destination, MoveSmoosh * Time.deltaTime);

            // Looking at a point partway from our front point to their back point turns the wagon
            // gradually.
            Vector3 _lookAt = Vector3.Lerp(ForwardPoint.position, _targRotPoint, RotateSmoosh * Time.deltaTime);
            base.transform.LookAt(_lookAt);
		}

        if (IsCurent) {
            timer += Time.deltaTime;
        }

        // Off the current wagon the timer stays 0, so only entries with time 0 or less fire there,
        // one per frame.
        if (TimeLine.Length > 0) {
            // Each entry's time counts from the previous entry, because the timer resets; after
            // the last entry the timeline wraps to the first.
            if (TimeLine[CurrentAction].time <= timer) {
                TurretList[TimeLine[CurrentAction].Idx].enabled = (TimeLine[CurrentAction].Action == WagonAction.Activate) ? true : false;
                CurrentAction++;
                timer = 0.0f;
                if (CurrentAction == TimeLine.Length)
                    CurrentAction = 0;
            }
        }
	}
}

/// <summary>
/// One timeline step: after time seconds, applies Action to TurretList[Idx]; any action other than
/// Activate disables the turret.
/// </summary>
[System.Serializable]
public class WagonActionElmnt
{
    public float time;
    public WagonAction Action;
    public int Idx;
}
