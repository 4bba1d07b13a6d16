/*
 * Opens the device mail client with a support message whose body is pre-filled with the player's
 * user code, nickname and device model.
 */
using UnityEngine;

public class ContactMail : MonoBehaviour
{

    public static void SendContactMail()
    {
        string CustomerMail = "support@helpdesk.example";
        string subject = "도미도미 고객 문의";
        string body = "UserCode : {0}\nNickName : {1}\nDevice : {2}\n\n문의 사항을 입력해 주세요.\n";

        // The format placeholders {0} to {2} take these three values in order.
        body = string.Format(body, LocalPlayer.ins.userCode, LocalPlayer.ins.nickName, SystemInfo.deviceModel);

        // Subject and body are percent-escaped so the Korean text and line breaks survive inside
        // the mailto query.
        Application.OpenURL("mailto:" + CustomerMail + "?subject=" + System.Uri.EscapeDataString(subject) + "&body=" + System.Uri.EscapeDataString(body));
    }
}
