using System.Collections.Generic;

/// <summary>
/// One state of an AIPlayer's FSM: maps each transition it accepts to the state it leads to.
/// </summary>
public abstract class FSMState {
	Dictionary<Transition, StateID> map = new Dictionary<Transition, StateID>();
	protected StateID stateID;
	protected AIPlayer aiPlayer;

	public StateID ID { get { return stateID; } }

	protected FSMState(AIPlayer aiPlayer) {
		this.aiPlayer = aiPlayer;
	}

	public void AddTransition(Transition trans, StateID id) {
		map[trans] = id;
	}

	// NullStateID when this state has no target for the transition.
	public StateID GetOutputState(Transition trans) {
		StateID id;
		return map.TryGetValue(trans, out id) ? id : StateID.NullStateID;
	}

	public virtual void DoBeforeEntering() {
	}

	public virtual void DoBeforeLeaving() {
	}

	public abstract void Reason();

	public abstract void Act();

	public virtual void OnMessage(Telegram gram) {
	}
}
