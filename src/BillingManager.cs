/*
 * Bridges in-game purchases to a Java billing class through static Android calls. Each call is
 * made on a new AndroidJavaClass that is disposed right after. Start registers the singleton,
 * sends the log flag and then the app credentials. DoBilling remembers the purchase, shows a wait
 * dialog and hands the pay code to Java. DoSuccess and DoFail close that dialog and read the
 * remembered purchase, so they belong after a DoBilling.
 */
using UnityEngine;

public class BillingManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component has started.
    /// </summary>
    public static BillingManager instance;
    public bool isLogEnable;
    public string appID;
    public string appKey;
    /// <summary>
    /// Set by DoBilling and read by the result handlers to report which purchase finished.
    /// </summary>
    private CostInfo costInfo;

    void Start()
    {
        instance = this;
        SetLogEnable(isLogEnable);
        Init();
    }

    void OnApplicationQuit()
    {
        Destory();
    }

    public void DoBilling(CostInfo costInfo)
    {
        this.costInfo = costInfo;

        GameAnalytics.EventAnaytics("Pay_" + this.costInfo.value);

        DialogRootController.instance.ShowDialog(DialogType.BuyWait);

        using (AndroidJavaClass obj = new AndroidJavaClass("com.evlero.billing.BillingManager"))
        {
            obj.CallStatic("doBilling", new object[]{this.costInfo.payCode});
        }
    }

    public void DoSuccess()
    {
        GameAnalytics.EventAnaytics("Pay_Success_" + costInfo.value);

        DialogRootController.instance.CloseDialog();
        // Only this path applies the purchase; DoFail swaps the wait dialog for the failure dialog
        // instead.
        costInfo.CostSuccess();
    }

    public void DoFail()
    {
        GameAnalytics.EventAnaytics("Pay_Fail_" + costInfo.value);

        DialogRootController.instance.CloseDialog();
        DialogRootController.instance.ShowDialog(DialogType.BuyFail);
    }

    void Init()
    {
        using (AndroidJavaClass obj = new AndroidJavaClass("com.evlero.billing.BillingManager"))
        {
            obj.CallStatic("init", new object[] { appID, appKey });
        }
    }

    void SetLogEnable(bool enable)
    {
        using (AndroidJavaClass obj = new AndroidJavaClass("com.evlero.billing.BillingManager"))
        {
            obj.CallStatic("setLogEnable", new object[] { enable });
        }
    }

    void Destory()
    {
        using (AndroidJavaClass obj = new AndroidJavaClass("com.evlero.billing.BillingManager"))
        {
            obj.CallStatic("destroy");
        }
    }

    public void MoveGame()
    {
        using (AndroidJavaClass obj = new AndroidJavaClass("com.evlero.billing.BillingManager"))
        {
            obj.CallStatic("moveGame");
        }
    }
}
