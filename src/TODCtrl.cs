/*
 * Starts its animation at a random phase. While the game runs, it eases its x toward the
 * character's x each physics step and keeps its own y and z.
 */
using UnityEngine;

public class TODCtrl : MonoBehaviour
{
    public Transform CharPos;
    private Vector3 shouldPos;
    public float timeX;

    private void Awake()
    {
        CharPos = GameObject.Find("Character").GetComponent<Transform>();
    }

    void Start()
    {
        Animator childAnimator = GetComponent<Animator>();
        AnimatorStateInfo animatorState = childAnimator.GetCurrentAnimatorStateInfo(0);
        childAnimator.Play(animatorState.fullPathHash, -1, Random.Range(0f, 1f));
    }

    private void FixedUpdate()
    {
        if (GlobalData.PlayGameBool)
        {
            // In FixedUpdate, Time.deltaTime is the fixed step, so with 0.02 and timeX 5 each step
            // closes 10% of the gap.
            shouldPos = Vector3.Lerp(gameObject.transform.position, CharPos.transform.position, Time.deltaTime*timeX);
            gameObject.transform.position = new Vector3(shouldPos.x,  gameObject.transform.position.y, gameObject.transform.position.z);
        }
    }

}
