/*
 * Posts an id to a web form and records whether the server reported it as available. Send_FBId
 * runs as a coroutine: it sends the hash, the id and the requisition send_id, then waits for the
 * reply. On an error it logs it; otherwise it passes the reply through RegexUtilities.Prepare and
 * sets avaliable_id.
 */
using System.Collections;
using UnityEngine;

[RequireComponent (typeof(GUITexture))]
public class SendFBId : MonoBehaviour
{
    public string avaliable_id_txt, requisition;
    public bool avaliable_id;
    public string formId = string.Empty;
    string URL = "https://www.studio.example/testphp/SendFBId.php?";
    string hash = "hashcode";
    private RegexUtilities util;
    private GameCore core;

    public GUIText text;

    void Start ()
    {
        if (GameObject.Find ("GameCore") != null) {
            core = GameObject.Find ("GameCore").GetComponent<GameCore> ();
        }

        // util must exist before Send_FBId gets a non-empty reply, so Start has to run first.
        util = new RegexUtilities ();
    }

    /// <summary>
    /// Coroutine; it must be run with StartCoroutine. It posts the id with hash and requisition.
    /// On a reply, avaliable_id is true only when the prepared reply equals "{AVALIABLE}".
    /// </summary>
    public IEnumerator Send_FBId (string fb_id)
    {
        requisition = "send_id";
        WWWForm form = new WWWForm ();
        form.AddField ("myform_hash", hash);
        form.AddField ("myform_id", fb_id);
        form.AddField ("myform_requisition", requisition);

        WWW w = new WWW (URL, form);

        yield return w;

        // On an error the reply text and avaliable_id keep their earlier values.
        if (w.error != null) {
            Debug.Log (w.error);
            w.Dispose ();
        }
        else {
            Debug.Log (w.text);

            // An empty reply keeps the last prepared text, so the comparison below then tests the
            // previous reply.
            if (w.text != string.Empty) {
                avaliable_id_txt = util.Prepare (w.text);
            }

            // This is reset before each comparison; the ALREADY_EXIST branch and the fallback
            // branch both leave it false.
            avaliable_id = false;
            if (avaliable_id_txt == "{AVALIABLE}") {
                avaliable_id = true;
                w.Dispose ();
            }
            else if (avaliable_id_txt == "{ALREADY_EXIST}") {
                w.Dispose ();
            }
            else {
                w.Dispose ();
            }
        }
    }
}
