/*
 * Loops a pointer animation that shows a drag gesture: Pos moves to GetPos, "click" is set, Pos is
 * carried to DropPos, then released, over and over. A separate coroutine waits for Done, which
 * this class never sets, then hides the animation and destroys the object after one second. A
 * third coroutine destroys the object once Parent is destroyed.
 */
using UnityEngine;
using System.Collections;

public class UI_DragDropTutorial : MonoBehaviour
{
    public Animator Anim;
    public Transform Pos;
    public Transform GetPos;
    public Transform DropPos;
    public bool Done;
    public GameObject Parent;
    public float DragSpeed = 1f;

    public void Start ()
    {
        if (GetPos)
        {
            Pos.position = GetPos.position;
        }
        StartCoroutine(DoneTutor());
        StartCoroutine(DoTutor());
        StartCoroutine(OnParentDie());
    }

    IEnumerator OnParentDie()
    {
        while (Parent)
        {
            yield return null;
        }
        Destroy(gameObject);
        StopAllCoroutines();
    }

    IEnumerator DoTutor()
    {
        Vector3 Get = GetPos.position;
        Vector3 Drop = DropPos.position;
        // Seconds per leg at DragSpeed units per second; for example, points 300 apart at speed
        // 150 give 2 s for each leg.
        float allt = (Drop - Get).magnitude / DragSpeed;
        Anim.SetBool("show", true);
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            float t = 0;
            Vector3 sPos = Pos.position;
            // Lerp clamps t / allt at 1, so Pos lands exactly on the target and the exact
            // comparison ends the loop; it also ends if Parent is gone.
            while (Parent && Pos.position != Get)
            {
                t += Time.deltaTime;
                Pos.position = Vector3.Lerp(sPos, Get, t / allt);
                yield return null;
            }
            Anim.SetBool("click", true);
            yield return new WaitForSeconds(0.5f);
            t = 0;
            sPos = Pos.position;
            while (Parent && Pos.position != Drop)
            {
                t += Time.deltaTime;
                Pos.position = Vector3.Lerp(sPos, Drop, t / allt);
                yield return null;
            }
            Anim.SetBool("click", false);
            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator DoneTutor()
    {
        while(!Done)
        {
            yield return null;
        }
        Anim.SetBool("show", false);
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
}
