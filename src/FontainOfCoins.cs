using UnityEngine;

/// <summary>
/// Coin shower at the end of a won stage. isWork is set by the ship (and Boss9) when the stage is
/// won; while it is set, coins rain from the top of the screen.
/// </summary>
public class FontainOfCoins : MonoBehaviour
{
    public static bool isWork = false;

    public GameObject Coin;
    public float Delay = 0.1f;

    private float _time;

    void Update()
    {
        if (!isWork || !Coin || !CameraSlider.Instance) return;
        _time += Time.deltaTime;
        if (_time < Delay) return;
        _time = 0;
        CameraSlider cs = CameraSlider.Instance;
        Vector3 pos = new Vector3(Random.Range(cs.ScreenBorderLeft, cs.ScreenBorderRight), 0, cs.ScreenBorderUp);
        Instantiate(Coin, pos, Quaternion.identity);
    }
}
