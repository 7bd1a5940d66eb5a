/*
 * Sets the sibling Text component's text: mana from the argument, score from
 * PlayerController.score.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumText : MonoBehaviour {

    public void UpdateMana(int n)
    {
        GetComponent<Text>().text = n.ToString();
    }

    public void UpdateScore(int n)
    {
        GetComponent<Text>().text = PlayerController.score.ToString();
    }
}
