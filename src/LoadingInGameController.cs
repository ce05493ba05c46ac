/*
 * Guards a loading screen with a timeout. SetTimeOut starts a countdown, and Update subtracts
 * frame time; once the count falls below zero it closes the loading screen and shows a
 * connection-error toast.
 */
using UnityEngine;

public class LoadingInGameController : MonoBehaviour
{

    /// <summary>
    /// A value of zero or less means no countdown is running, so -1 keeps Update idle until
    /// SetTimeOut is called; after the countdown fires once, it stays negative and does not fire
    /// again.
    /// </summary>
    float countTime = -1;
    public void SetTimeOut(float time_out) {
        countTime = time_out;
    }
    void Update()
    {
        if(countTime > 0) {
            countTime -= Time.deltaTime;
            if(countTime < 0) {
                CreateInstance<CreateLoading>.Instance.Close();
                CreateInstance<CreateToastMessage>.Instance.ShowMessage("Cannot connect to server. Please try again later!", 3f);
            }
        }
    }
}
