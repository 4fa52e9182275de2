/*
 * Runs a two-question review prompt on a singleton component that is found in the scene or created
 * on first use. StartReviewProcess shows the first message box with this object as its target. The
 * yes and no handlers each wait 0.25 s in a coroutine and then branch on the step stored in
 * _gReviewStep. Yes at the start step goes to step A, and yes at A opens the download URL. No at
 * the start step goes to step B, and yes at B opens the negative-review URL. No at A or B shows a
 * closing message instead. Every final answer marks the review alarm complete.
 */
using UnityEngine;
using System.Collections;

public class PlatformReviewManager : MonoBehaviour
{

    private static PlatformReviewManager s_instance;
    private		PlatformReviewManagerStep	_gReviewStep;

    public static PlatformReviewManager instance
    {
        get
        {
            // Looks for an existing component in the scene first and only creates a new GameObject
            // holding one when none is found, so repeated access returns the same instance.
            if (null == s_instance)
            {
                s_instance = FindObjectOfType(typeof(PlatformReviewManager)) as PlatformReviewManager;
                if (null == s_instance)
                {
                    GameObject managerObject = new GameObject();
                    managerObject.name = "PlatformReviewManager";
                    s_instance = managerObject.AddComponent<PlatformReviewManager>();
                }
            }
            return s_instance;
        }
    }

    public void StartReviewProcess()
    {
        ReviewStep(PlatformReviewManagerStep.PRMS_STEP_START);
    }

    private void ReviewStep(PlatformReviewManagerStep _step)
    {
        // The step is stored before the FindObjectManager check, so the handlers still branch on
        // it even when no box could be shown.
        _gReviewStep = _step;

        if (FindObjectManager.instance == null)
            return;

        switch (_gReviewStep)
        {
            case PlatformReviewManagerStep.PRMS_STEP_START:
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2458), gameObject, MsgBoxType.MSG_YESNO, 0, MsgCommandType.MCT_X, LocalTextData.GetLocalText(2459), LocalTextData.GetLocalText(2460), "GUI1*textbar_char1"));
                break;
            case PlatformReviewManagerStep.PRMS_STEP_A:
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2461), gameObject, MsgBoxType.MSG_YESNO, 0, MsgCommandType.MCT_X, LocalTextData.GetLocalText(2462), LocalTextData.GetLocalText(2465), "GUI1*textbar_char1"));
                break;
            case PlatformReviewManagerStep.PRMS_STEP_B:
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2463), gameObject, MsgBoxType.MSG_YESNO, 0, MsgCommandType.MCT_X, LocalTextData.GetLocalText(2464), LocalTextData.GetLocalText(2465), "GUI1*textbar_char1"));
                break;
        }
    }

    private void OnMsgOk()
    {
        StartCoroutine("OnMsgOkProcess");
    }
    private IEnumerator OnMsgOkProcess()
    {
        yield return new WaitForSeconds(0.25f);

        // Start leads to step A. A and B both complete the review alarm and then open different
        // URLs, A the download URL and B the negative-review URL.
        switch (_gReviewStep)
        {
            case PlatformReviewManagerStep.PRMS_STEP_START:
                ReviewStep(PlatformReviewManagerStep.PRMS_STEP_A);
                break;
            case PlatformReviewManagerStep.PRMS_STEP_A:
                IssueManager.CompleteReviewAlarm();
                Application.OpenURL(MaintenanceManager.DownloadURL);
                break;
            case PlatformReviewManagerStep.PRMS_STEP_B:
                IssueManager.CompleteReviewAlarm();
                Application.OpenURL(AppURLData.GetNegativeReviewURL());
                break;
        }
    }

    private void OnMsgX()
    {
        StartCoroutine("OnMsgXProcess");
    }
    private IEnumerator OnMsgXProcess()
    {
        yield return new WaitForSeconds(0.25f);

        // No at the start step leads to step B. No at A or B shows a plain closing message and
        // completes the alarm without opening any URL.
        switch (_gReviewStep)
        {
            case PlatformReviewManagerStep.PRMS_STEP_START:
                ReviewStep(PlatformReviewManagerStep.PRMS_STEP_B);
                break;
            case PlatformReviewManagerStep.PRMS_STEP_A:
            case PlatformReviewManagerStep.PRMS_STEP_B:
                if (FindObjectManager.instance != null)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2388), null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                IssueManager.CompleteReviewAlarm();
                break;
        }
    }

}
