using UnityEngine;

/// <summary>
/// Focus mark of one step of a tutorial. It shows while tutorials are enabled, its tutorial heads
/// the queue and the queue is at its step. ChangeTutorialStep, called by the focused button, moves
/// the tutorial to its next step, or on its last step marks it done and starts the next tutorial at
/// step 0. It does nothing when its step is not the current one.
/// </summary>
public class TutFocusController : MonoBehaviour
{
    [SerializeField] private TutorialData tutorial;
    [SerializeField] private int step;
    [SerializeField] private bool isLastStep;
    [SerializeField] private GameObject focus;

    private void OnEnable()
    {
        EventDispatcher.Instance.RegisterListener(EventID.UPDATE_STATE_TUTORIAL, UpdateState);
        UpdateState(null);
    }

    private void OnDisable()
    {
        EventDispatcher.Instance.RemoveListener(EventID.UPDATE_STATE_TUTORIAL, UpdateState);
    }

    private bool IsCurrentStep()
    {
        var queue = GameData.Instance.dataKeeper.GetTutorialQueue();
        return GameData.Instance.dataKeeper.GetEnableTutorial() && queue.Count > 0 && queue[0] == tutorial
            && GameData.Instance.dataKeeper.GetTutorialStep() == step;
    }

    private void UpdateState(object obj)
    {
        focus.SetActive(IsCurrentStep());
    }

    public void ChangeTutorialStep()
    {
        if (!IsCurrentStep())
        {
            return;
        }
        if (isLastStep)
        {
            GameData.Instance.dataKeeper.AddTutorialSuccess(tutorial);
            GameData.Instance.dataKeeper.SetTutorialStep(0);
        }
        else
        {
            GameData.Instance.dataKeeper.SetTutorialStep(step + 1);
        }
        EventDispatcher.Instance.PostEvent(EventID.UPDATE_STATE_TUTORIAL);
    }
}
