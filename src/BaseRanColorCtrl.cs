/*
 * At start, picks one random Base_Color entry and paints every _Back image with that same color.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BaseRanColorCtrl : MonoBehaviour
{
	public Color[] Base_Color;
	public Image[] _Back;
	// Use this for initialization
	void Start ()
	{
		int i = Random.Range(0, Base_Color.Length);
		for (int j = 0; j < _Back.Length; j++) {
			_Back[j].color = Base_Color[i];
		}
	}	
}
