using System;

//static events that let the scripts talk without references to each other
public static class EventBroker
{
    public static event Action OnSwitchCamera;
    public static event Action<string> OnShowMessage;
    public static event Action<string> OnPlaySound;
    public static event Action<int> OnInvertPolarity;

    //asks the camera view to zoom in or out
    public static void switchCamera()
    {
        OnSwitchCamera?.Invoke();
    }

    //shows the localised message with this id
    public static void ShowMessage(string id)
    {
        OnShowMessage?.Invoke(id);
    }

    //plays the sound with this name
    public static void playSound(string id)
    {
        OnPlaySound?.Invoke(id);
    }

    //broadcasts the polarity, 0 for south and 1 for north
    public static void invertPolarity(int state)
    {
        OnInvertPolarity?.Invoke(state);
    }
}
