/*
 * Opens the URL held in str when the promo button calls _OnPromo.
 */
using UnityEngine;

public class NewGamePromo1 : MonoBehaviour
{
    public string str = "";

    public void _OnPromo()
    {
        Application.OpenURL(str);
    }
}
