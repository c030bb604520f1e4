/*
 * Drive state of AIPlayer's machine: each Act lets the car weigh its prop, then steers toward its
 * waypoint. A FinishRacing message sends it back to Ready.
 */
using UnityEngine;

public class DriveState : FSMState
{
    public DriveState(AIPlayer aiPlayer)
        : base(aiPlayer)
    {
        stateID = StateID.Drive;
    }

    //结果
    public override void Reason()
    {
    }

    //输入
    public override void Act()
    {
        // Props are ignored on levels 1 and below.
        if(GlobalData.SelectedLevel > 1)
        {
            aiPlayer.CheckProp();
        }

        //AI
        aiPlayer.MoveToNextPos();
    }

    //接受消息改变状态
    public override void OnMessage(Telegram gram)
    {
        switch(gram.type)
        {
            case CarMessageType.FinishRacing:
                MyDebug.Log("Message Finish!");
                aiPlayer.SetTransition(Transition.FinishRacing);
                break;
        }
    }
}
