/*
 * Trophy that looks up its modifier by ModID on every access.
 */
using UnityEngine;

public class Ui_PrizeTrophy : MonoBehaviour {
    public int id;
    public string ModID;

    public Modificator Mod {
        get { return GameEnvironment.GetMod(ModID); }
    }
	
}
