/*
 * Keeps this object under the character on x, with y and z held at 0. When CharPos is unassigned,
 * it looks up "Character"; GetComponentInChildren checks the object itself first, so this yields
 * that object's own transform.
 */
using UnityEngine;

public class WaterMover : MonoBehaviour {

    public Transform CharPos;

    void Awake()
    {
        if(CharPos == null)
        {
            CharPos = GameObject.Find("Character").GetComponentInChildren<Transform>();

        }
    }

    void Update () {
        transform.position = new Vector3(CharPos.transform.position.x, 0, 0);
    }
}
