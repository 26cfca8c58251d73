using UnityEngine;

//one help page as listed in the inspector; its text comes from the localisation file
[System.Serializable]
public class Help
{
    public Sprite helpImage;          //picture shown with the help text
}
