/*
 * Static wrappers over the DialogManager singleton that set the button labels and then open a
 * dialog. Show's submit-dialog callback does nothing; YesNo's select-dialog callback sends sendmsg
 * to target when target is not null.
 */
using UnityEngine;
using System;
public class DialogHelper : ScriptableObject {

    static Action<bool> db;
    public static void Show(string msg, string title ="", string ok = "OK"){
        DialogManager.Instance.SetLabel(ok, string.Empty, ok);
        DialogManager.Instance.ShowSubmitDialog(title, msg, (obj)=>{
        });
    }
    public static void YesNo(string msg, string title ="", GameObject target = null, string sendmsg = "", string ok = "OK", string cancel = "キャンセル"){
        DialogManager.Instance.SetLabel(ok, cancel, ok);
        DialogManager.Instance.ShowSelectDialog(title, msg, (obj)=>{
            if(target != null){
                target.SendMessage(sendmsg);
            }
        });
    }
}
