using UnityEngine;
using Xunit;

// The game's own core pieces: its AI state machine and its rate regulator.
public class CoreTests {
	[Fact]
	public void StateMachineMovesAlongMappedTransitionsOnly() {
		Fresh.Start();
		GameObject car = new GameObject("ai");
		car.SetActive(false);
		AIPlayer ai = car.AddComponent<AIPlayer>();
		ReadyState ready = new ReadyState(ai);
		ready.AddTransition(Transition.StartRacing, StateID.Drive);
		DriveState drive = new DriveState(ai);
		drive.AddTransition(Transition.FinishRacing, StateID.Ready);
		FSMSystem fsm = new FSMSystem();
		fsm.AddState(ready);
		fsm.AddState(drive);

		fsm.PerformTransition(Transition.StartRacing);
		Assert.Equal(StateID.Drive, fsm.CurrentStateID);
		// Drive has no mapping for StartRacing, so asking for it again must leave the machine in
		// Drive.
		fsm.PerformTransition(Transition.StartRacing);
		Assert.Equal(StateID.Drive, fsm.CurrentStateID);

		ai.throttleInput = 1;
		// A Go telegram goes to the current state, and the test expects it to cause no transition.
		fsm.OnMessage(new Telegram { type = CarMessageType.Go });
		Assert.Equal(StateID.Drive, fsm.CurrentStateID);
		fsm.PerformTransition(Transition.FinishRacing);
		Assert.Same(ready, fsm.CurrentState);
		// The test expects the move back to Ready to have cleared the throttle that was set to 1
		// while in Drive.
		Assert.Equal(0, ai.throttleInput);
	}

	[Fact]
	public void RegulatorIsReadyAtMostItsRateAPerSecond() {
		Fresh.Start();
		Regulator r = new Regulator(5);
		int ready = 0;
		for (int i = 0; i < 100; i++) {
			if (r.isReady()) ready++;
			Engine.Step();
		}
		Assert.Equal(10, ready);
	}
}
