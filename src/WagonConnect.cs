using UnityEngine;

public class WagonConnect : MonoBehaviour {

    public Wagon wagon;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Aims this connector at the wagon ahead and stretches z to the gap, so with a unit-length
        // mesh a 3-unit gap gives scale z = 3.
        if(wagon.ForwardWagon && wagon.ForwardWagon.BackConnect)
        { 
        transform.LookAt(wagon.ForwardWagon.BackConnect);
            float val = (wagon.ForwardWagon.BackConnect.position - transform.position).magnitude;
            transform.localScale = new Vector3(1, 1, val);
        }
	}
}
