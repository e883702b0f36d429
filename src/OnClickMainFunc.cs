/*
 * Forwards a click to Main.instance by sending the method named in Method as a Unity message.
 */
using UnityEngine;

public class OnClickMainFunc : MonoBehaviour
{
    public string Method = string.Empty;

    void Start(){
    }

    void Update () {
    }

    void OnClick()
    {
        Main.instance.SendMessage(Method);
    }

    void OnMouseUpAsButton(){
        OnClick ();
    }
}
