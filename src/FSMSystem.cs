using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the states and the current state. After the first AddState, only PerformTransition changes
/// the current state.
/// </summary>
public class FSMSystem  {

	private List<FSMState> states;
	
	// The only way one can change the state of the FSM is by performing a transition
	// Don't change the CurrentState directly
	private StateID currentStateID;
	public StateID CurrentStateID { get { return currentStateID; } }
	
	private FSMState currentState;
	public FSMState CurrentState { get { return currentState; } }

    public FSMSystem()
    {
		states = new List<FSMState>();
	}
	
	// Update event for current state
	public void Update()
    {
		// At least one state must be added first. Act reads currentState again, so if Reason
		// performs a transition, Act runs on the new state.
		currentState.Reason();
		currentState.Act();
	}
	
	/// <summary>
	/// Adds the state to the FSM
    /// Logs an error if the state is already added
	/// </summary>
	/// <param name="s">The state to add</param>
    public void AddState(FSMState s)
    {
        // Check for Null reference before adding
        if (s == null)
        {
            Debug.LogError("FSM ERROR: Null reference is not allowed");
            return;
        }
        
        // First State inserted is also the Initial state,
        //   the state the machine is in when the simulation begins
        if (states.Count == 0)
        {
            // The first state becomes current without DoBeforeEntering being called on it.
            states.Add(s);
            currentState = s;
            currentStateID = s.ID;
            return;
        }
        
        // Add the state to the List if it's not inside it
        foreach (FSMState state in states)
        {
            // Duplicates are detected by ID, not by reference.
            if (state.ID == s.ID)
            {
                Debug.LogError("FSM ERROR: Impossible to add state " + s.ID.ToString() +
                                " because state has already been added");
                return;
            }
        }

        states.Add(s);
    }

    /// <summary>
    /// This method removes the state from the current list
    /// It logs an error if the state was not in the list.
    /// </summary>
    /// <param name="id">Cannot be empty</param>
    public void DeleteState(StateID id)
    {
        // Check for NullState before deleting
        if (id == StateID.NullStateID)
        {
            Debug.LogError("FSM ERROR: NullStateID is not allowed for a real state");
            return;
        }

        // Search the List and delete the state if it's inside it
        foreach (FSMState state in states)
        {
            if (state.ID == id)
            {
                // Removing while iterating is only allowed because the method returns immediately.
                // Continuing the loop would throw.
                states.Remove(state);
                return;
            }
        }
        Debug.LogError("FSM ERROR: Impossible to delete state " + id.ToString() +
                        ". It was not on the list of states");
    }
	
	/// <summary>
    /// This method tries to change teh state the FSM is in based on
    /// the current state and the transition passed. If current state
    /// doesn't have a target state for the transition passed, 
    /// an error is logged
	/// </summary>
	/// <param name="trans">
	/// A <see cref="Transition"/>
	/// </param>
	public void PerformTransition(Transition trans)
    {
		// Check for NullTransition before changing the current state
		if (trans == Transition.NullTransition)
        {
			Debug.LogError("FSM ERROR: NullTransition is not allowed for a real transition");
            return;
        }

		// Check if the currentState has the transition passed as argument
		StateID id = currentState.GetOutputState(trans);
		// The current state must map this transition to a target. Otherwise nothing changes.
		if (id == StateID.NullStateID)
        {
            Debug.LogError("FSM ERROR: State " + currentStateID.ToString() + " does not have a target state " +
                            " for transition " + trans.ToString());
            return;
        }
		
		// Update the currentStateID and currentState		
		currentStateID = id;
		foreach (FSMState state in states)
        {
            if (state.ID == currentStateID)
            {
				// Do the post processing of the state before setting the new one
				currentState.DoBeforeLeaving();

                currentState = state;
                
				// Reset the state to its desired condition before it can reason or act
				currentState.DoBeforeEntering();
				break;
			}
		}
	}

    public void OnMessage(Telegram gram)
    {
        // The message goes only to the current state.
        currentState.OnMessage(gram);
    }
}
