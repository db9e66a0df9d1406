/*
 * Spawns count prefabs, each picked at random from Obj, one every TimeDelay seconds. It then waits
 * SurvivalTime if that is positive and destroys its own game object.
 */
using UnityEngine;
using System.Collections;

public class ObjectListRespawn : MonoBehaviour 
{
	public GameObject[] Obj;
    public int count;
    public float TimeDelay;
    public float SurvivalTime = -1;
    private float t;

	void Start () {
        StartCoroutine(resp());
	}

    IEnumerator resp() {
        while (count>0) {

            GameObject go;
            // Integer Random.Range excludes its upper bound, so any index from 0 to Obj.Length - 1
            // can be picked.
            go = Instantiate(Obj[Random.Range(0,Obj.Length)]);
            
            count--;
            yield return new WaitForSeconds(TimeDelay);
        }

        if (SurvivalTime > 0)
        {
            yield return new WaitForSeconds(SurvivalTime);
        }

        Destroy(gameObject);
    }
}
