using UnityEngine;

/// <summary>
/// Waits for the player ship to exist, hands it to mm as target, then removes itself.
/// </summary>
public class S_06_serv : MonoBehaviour {
    
    public MirrorMove mm;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (!ShipContol.Player) {
            return;
        }

        mm.Target = ShipContol.Player;

        // Self-removal so the lookup runs only until it succeeds.
        Destroy(this);
	}
    
}
