/*
 * Drives the tutorial and boss dialog box. Show sets the box to zero scale, shows the speaking
 * character and schedules the scale-in tween for 0.3 seconds later, which Update then fires. Each
 * Continue reads the next step type from TutorialData and either shows a line of text or hands
 * control elsewhere: a steering prompt, a tutorial highlight, a scene change or the race start.
 * The showing flag ties Show, FinishShowDialog and BackScale together, so content and collapse
 * steps run only while the box is open.
 */
using UnityEngine;

public class DialogWin : WindowBase
{
    public UITweener dialog;
    public UILabel dialogContent;

    public UIButton bgButton;

	private GameObject steerAccGObj;
    private bool showing;

    /// <summary>
    /// Set in Show and cleared by Update once realtimeSinceStartup passes callPlayForwardTime. Real
    /// time keeps the delay running even when Time.timeScale is zero.
    /// </summary>
    private bool callPlayForward;
    private float callPlayForwardTime;
	public static int linesNum=3;

    private CharacterName dialogCharacter;

    public override void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    public override void Show()
    {
        gameObject.SetActiveRecursively(true);
        // Starting from zero scale keeps the box invisible during the 0.3 second delay.
        dialog.transform.localScale = Vector3.zero;
        dialog.ResetToBeginning();
        callPlayForward = true;
        GetDialogCharacter();
        UIManager.Instance.ShowDialogPeople(dialogCharacter);
        callPlayForwardTime = Time.realtimeSinceStartup + 0.3f;
        showing = true;
    }

    /// <summary>
    /// Picks the speaker from the selected level: 1 and 59 give Shylock, 11 gives Suger, 23 Lunel,
    /// 35 Stark and 47 Calhoun; any other level gives Suger.
    /// </summary>
    private void GetDialogCharacter()
    {
        if (GlobalData.SelectedLevel == 1)
        {
            dialogCharacter = CharacterName.Shylock;
        }
        else if (GlobalData.SelectedLevel == 11)
        {
            dialogCharacter = CharacterName.Suger;
        }
        else if (GlobalData.SelectedLevel == 23)
        {
            dialogCharacter = CharacterName.Lunel;
        }
        else if (GlobalData.SelectedLevel == 35)
        {
            dialogCharacter = CharacterName.Stark;
        }
        else if (GlobalData.SelectedLevel == 47)
        {
            dialogCharacter = CharacterName.Calhoun;
        }
        else if (GlobalData.SelectedLevel == 59)
        {
            dialogCharacter = CharacterName.Shylock;
        }
        else
        {
            dialogCharacter = CharacterName.Suger;
        }
    }

    public void Update()
    {
        if(callPlayForward && Time.realtimeSinceStartup > callPlayForwardTime)
        {
            PlayForward();
            callPlayForward = false;
        }
    }

    /// <summary>
    /// Ignored unless Show has opened the box and BackScale has not closed it yet; it turns on the
    /// background button and runs the first step.
    /// </summary>
    public void FinishShowDialog()
    {
        if (!showing)
        {
            return;
        }
        bgButton.enabled = true;
        ShowContent();
    }
    
    public void ShowContent()
    {
        dialogContent.enabled = true;
        Continue();
    }
    
    public void PlayForward(){
        UIManager.Instance.ShowDialogPeople(dialogCharacter);
        dialog.PlayForward();
    }
    
    /// <summary>
    /// Snaps the tween back to its start and clears showing, so a second call does nothing.
    /// </summary>
    public void BackScale(){
        if(!showing)
        {
            return;
        }
        dialog.ResetToBeginning();
        showing = false;
    }

    public override void OnEscape() { }
    
    /// <summary>
    /// Each call takes the next step type from TutorialData. Steps that hand the player another
    /// control disable the background button, so a tap on it cannot skip ahead.
    /// </summary>
    public void Continue()
    {
        var type = TutorialData.GetShowType();

        MyDebug.Log(type.ToString());

        switch (type)
        {
            case TutorialShowType.ShowLine:
                dialogContent.text = TutorialData.GetNextStr();
                // Replays the label's "Button" animation forward for each new line.
                ActiveAnimation.Play(dialogContent.animation, "Button", AnimationOrTween.Direction.Forward);
                break;
			case TutorialShowType.ShowSteeringType:
			{
				// The prefab is loaded and added as a new child each time this step runs.
				GameObject original = Resources.Load("UI/SteerType") as GameObject;
				NGUITools.AddChild(  this.gameObject , original );
				bgButton.enabled = false;
			}
				break;
			case TutorialShowType.ShowCarMove:
				UIManager.Instance.HideDialog();
				GameManager.Instance.TutorialGo();
				break;
			case TutorialShowType.ShowSteer:
                // Only the Acceleration and Touch control types add a steering prompt; any other
                // type adds nothing and leaves the button enabled.
                if (PlayerData.controlType == ControlType.Acceleration)
                {
				    GameObject original = Resources.Load("UI/SteerAcc") as GameObject;
				    steerAccGObj = NGUITools.AddChild(  this.gameObject , original );
                    bgButton.enabled = false;
                }
                else if(PlayerData.controlType == ControlType.Touch)
                {
                    GameObject original = Resources.Load("UI/SteerTouch") as GameObject;
                    NGUITools.AddChild(this.gameObject, original);
                    bgButton.enabled = false;
                }
				break;
            case TutorialShowType.ShowBrake:
                bgButton.enabled = false;
				UIManager.Instance.TutorialShowBrake();
                break;
            case TutorialShowType.GameStart:
                UIManager.Instance.HideDialog();
                GameManager.Instance.DialogOver();
                PlayerTutorialData.FinishedCurrentTutorial();
                // Destroys the dialog window itself, so no further steps run through it.
                GameObject.Destroy(this.gameObject);
                break;
            case TutorialShowType.ShowCar:
                bgButton.enabled = false;
                UIManager.Instance.TutorialShowCar();
                break;
            case TutorialShowType.ShowCarUpdateInfo:
                bgButton.enabled = false;
                UIManager.Instance.TutorialShowCarUpdate();
                break;
			
            case TutorialShowType.ShowAddDrop:
                bgButton.enabled = false;
                UIManager.Instance.TutorialAddDrop();
                break;
            case TutorialShowType.ShowLevelUp:
				bgButton.enabled = false;
                UIManager.Instance.TutorialShowLevelUp();
                break;
            case TutorialShowType.JumpLv2:
                // Fixes the selected level to 1 before looking up its scene.
                GlobalData.SelectedLevel = 1;
                SceneManager.MoveToGameScene(Singleton<GameData>.Instance.GetLevelScene(GlobalData.SelectedLevel));
                break;
            case TutorialShowType.ShowStartProp:
                bgButton.enabled = false;
                UIManager.Instance.TutorialShowStartProp();
                break;
            case TutorialShowType.ShowBossLine:
                dialogContent.text = TutorialData.GetBossLine(GlobalData.SelectedLevel, GetBossLineType());
                ActiveAnimation.Play(dialogContent.animation, "Button", AnimationOrTween.Direction.Forward);
                break;
            case TutorialShowType.ShowBigBossLine:
                UIManager.Instance.ShowDialogPeople(CharacterName.Shylock);
                dialogContent.text = TutorialData.GetNextStr();
                ActiveAnimation.Play(dialogContent.animation, "Button", AnimationOrTween.Direction.Forward);
                break;
            case TutorialShowType.ShowNormalLine:
                UIManager.Instance.ChangeDialogPeople(CharacterName.Suger);
                dialogContent.text = TutorialData.GetNextStr();
                ActiveAnimation.Play(dialogContent.animation, "Button", AnimationOrTween.Direction.Forward);
                break;
            default:
                break;
        }
		
		// Text line steps keep the box open for the next tap. Every other step collapses the box
		// and hides the character, but only while it is still showing.
		if(showing && 
			type!=TutorialShowType.ShowLine &&
            type != TutorialShowType.ShowBossLine &&
            type != TutorialShowType.ShowBigBossLine &&
            type != TutorialShowType.ShowNormalLine)
		{
			BackScale();
            UIManager.Instance.HideDialogPeople();
		}
    }

    /// <summary>
    /// Returns Start before the race begins, Win when the rank is 1 and Lose for any other rank.
    /// </summary>
    public BossLineType GetBossLineType()
    {
        if (!GameManager.Instance.startRacing)
        {
            return BossLineType.Start;
        }

        if(GlobalData.rank == 1)
        {
            return BossLineType.Win;
        }
        else
        {
            return BossLineType.Lose;
        }
    }
}
