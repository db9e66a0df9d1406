/*
 * Instantiates Obj count times, one every TimeDelay seconds, then destroys its own game object; a
 * count of zero or less destroys it at once.
 */
using UnityEngine;
using System.Collections;

public class ObjectRespawn : MonoBehaviour 
{
	public GameObject Obj;
    public int count;
    public float TimeDelay;
    private float t;

	void Start () {
        StartCoroutine(resp());
	}

    IEnumerator resp() {
        while (count > 0)
        {
			Instantiate(Obj);
            count--;
            yield return new WaitForSeconds(TimeDelay);
        }
        Destroy(gameObject);
    }
}
