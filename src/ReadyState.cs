/*
 * Idle state of AIPlayer's machine: entering it zeroes the car's inputs, Act does nothing, and a
 * Go message moves it to Drive.
 */
using UnityEngine;

public class ReadyState : FSMState {
    public ReadyState(AIPlayer aiPlayer)
        : base(aiPlayer)
    {
        stateID = StateID.Ready;
    }

    public override void DoBeforeEntering()
    {
        aiPlayer.StopMove();
    }


    //结果
    public override void Reason()
    {
    }

    //输入
    public override void Act()
    {
    }

    //接受消息改变状态
    public override void OnMessage(Telegram gram)
    {
        CarMessageType type = gram.type;
        switch (type)
        {
            case CarMessageType.Go:
                MyDebug.Log("Message Go!");
                aiPlayer.SetTransition(Transition.StartRacing);
                break;
        }
    }
}
