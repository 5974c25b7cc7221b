/*
 * Uppercases the attached UI Text's string once, when Unity calls Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToUpperText : MonoBehaviour
{
    void Start()
    {
        // Text assigned after Start stays as written.
        gameObject.GetComponent<Text>().text = gameObject.GetComponent<Text>().text.ToUpper();
    }

}
