/*
 * Starts at once and spawns count copies of Cont, one every DTime seconds, each at a random point
 * in a square of half-width radius around this object on the XZ plane.
 */
using UnityEngine;
using System.Collections;

public class CoinsExplosion : MonoBehaviour {

    public GameObject Cont;
    public int count;
    public float DTime = 0;
    public float radius = 0;
	// Use this for initialization
	void Start () {
        StartCoroutine(blast());
	}

   private IEnumerator blast()
    {
        for(int i =0; i< count; i++)
        {
            GameObject go = Instantiate(Cont);
            go.transform.position = transform.position + new Vector3(Random.Range(-radius, radius), 0, Random.Range(-radius, radius));
            yield return new WaitForSeconds(DTime);
        }
    }
}
