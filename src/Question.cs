using UnityEngine;

//one quiz question as listed in the inspector; its texts come from the localisation file
[System.Serializable]
public class Question
{
    public Sprite image;              //picture shown with the question
    public int corOptIndex;           //index of the right option among the four
}
