// A small working replacement for the Easy Touch controls that the game's scripts use: a joystick
// whose axis moves a target transform along x, and a button that sends its press to a receiver
// and raises a static event on release. Nothing is drawn; the start or a test works the controls.
using System;
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    /// <summary>The stick's position, -1..1 on each axis.</summary>
    public Vector2 JoystickAxis;
    public Vector2 speed;
    public Transform XAxisTransform;

    public void On_Manual(Vector2 movement) => JoystickAxis = movement;

    void Update()
    {
        if (XAxisTransform != null)
            XAxisTransform.Translate(new Vector3(JoystickAxis.x * speed.x * Time.deltaTime, 0, 0));
    }
}

public class EasyButton : MonoBehaviour
{
    public string buttonName;
    public GameObject receiverGameObject;

    public static event Action<string> On_ButtonUp;

    public void Press()
    {
        if (receiverGameObject)
            receiverGameObject.SendMessage("On_ButtonDown", buttonName);
    }

    public void Release() => On_ButtonUp?.Invoke(buttonName);
}
