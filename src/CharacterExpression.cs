/*
 * Picks one of three sprites by comparing the carrot-o-meter's currentcarrots with MaximumValue:
 * below half, from half up to the maximum, or exactly at the maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterExpression : MonoBehaviour {
    [SerializeField]private int MaximumValue;
    [SerializeField]private Image CurrentExpression;
    [SerializeField]private Sprite[] Expressions;
	// Use this for initialization
	void Start () {
		
	}
     /// <summary>
     /// Integer division sets the threshold: with a maximum of 5 the half is 2, so 0–1 gives the
     /// first sprite, 2–4 the second and 5 the third; a value above the maximum keeps the current
     /// sprite.
     /// </summary>
     public void SetExpression()
    {
        int currentCarrots = Carrot_o_Meter.currentcarrots;
        if (currentCarrots < MaximumValue / 2)
        {
            CurrentExpression.sprite = Expressions[0];
        }
       else if (currentCarrots >= System.Math.Floor((double)MaximumValue / 2)  && currentCarrots < MaximumValue)
        {
            CurrentExpression.sprite = Expressions[1];
        }
        else if (currentCarrots == MaximumValue)
        {
            CurrentExpression.sprite = Expressions[2];
        }
    }
}
