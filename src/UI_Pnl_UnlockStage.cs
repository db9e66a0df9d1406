/*
 * Fills an unlock panel with a stage's localized title, its number and a copy of its image prefab.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class UI_Pnl_UnlockStage : MonoBehaviour
{
    public Text Number;
    public Text Title;
    public RectTransform ImgPos;
    GameObject StageImage;

    public void init(StageInfoData Data)
    {
        Title.text = GameEnvironment.GetTextValue(Data.Title);
        Number.text = Data.Number;
        // SetParent keeps the world transform, so position, scale and rotation are reset to sit
        // the image at ImgPos.
        StageImage = Instantiate(Data.Img);
        StageImage.transform.SetParent(ImgPos);
        StageImage.transform.localPosition = Vector3.zero;
        StageImage.transform.localScale = Vector3.one;
        StageImage.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }
}
