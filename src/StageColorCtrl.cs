using UnityEngine;

/// <summary>
/// Gives the stage's materials the next colour of the palette; ScoreCtrl calls it once a stage.
/// </summary>
public class StageColorCtrl : Singleton<StageColorCtrl>
{
    public Material[] StageMaterials;
    public Color[] StageColors;
    int ColorNum;

    public void ColorSet()
    {
        ColorNum = (ColorNum + 1) % StageColors.Length;
        for (int i = 0; i < StageMaterials.Length; i++)
        {
            StageMaterials[i].color = StageColors[ColorNum];
        }
    }
}
