// Stand-in for the sharing plug-in's component: the text goes to the device's share sheet,
// here a printed line.
using UnityEngine;

public class GeneralShare : MonoBehaviour
{
    public void shareText(string text) => Engine.Print("[share sheet] " + text);
}
