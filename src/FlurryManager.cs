using System;
using UnityEngine;

/// <summary>
/// Sends analytics events through AndroidController. Level indices arrive zero-based and are
/// reported plus one.
/// </summary>
public class FlurryManager {


    /// <summary>
    /// Plays the level.
    /// </summary>
    /// <param name="lv">Lv.</param>
	public static void PlayLevel( int lv ){
		// Level 0 is logged as "1".
		AndroidController.FlurryLog ("PlayLevel", "Level", (lv + 1).ToString ());
	}

    /// <summary>
    /// Games the result.
    /// </summary>
    /// <param name="lv">Lv.</param>
    /// <param name="star">Star.</param>
	public static void GameResult( int lv, int star ){
		lv ++ ;

		// Three stars logs both the 3-star event and the success event. A star count of zero or
		// below logs a failure.
		if( star == 3 )
			AndroidController.FlurryLog ("GameResult3star", "lv", lv.ToString () );

		if( star > 0 )
			AndroidController.FlurryLog ("GameResultSuccess", "lv", lv.ToString () );
		else
			AndroidController.FlurryLog ("GameResultFailed", "lv", lv.ToString () );
	}

    /// <summary>
    /// Games the finish retry.
    /// </summary>
    /// <param name="lv">Lv.</param>
	public static void GameFinishRetry( int lv ){
		AndroidController.FlurryLog ("GameFinishRetry", "lv", (lv+1).ToString() );
	}

    /// <summary>
    /// Games the pause retry.
    /// </summary>
    /// <param name="lv">Lv.</param>
	public static void GamePauseRetry( int lv ){
		AndroidController.FlurryLog ("GamePauseRetry", "lv", (lv+1).ToString() );
	}

    /// <summary>
    /// Lotteries the car05.
    /// </summary>
	public static void LotteryCar05(){
		AndroidController.FlurryLog ("LotteryGetCar05");
	}

    /// <summary>
    /// Buys the things.
    /// </summary>
    /// <param name="name">Name.</param>
	public static void BuyThings( string name ){
		// The item name is part of the event name, so each item logs as a separate event.
		AndroidController.FlurryLog ("Buy_" + name );
	}

    /// <summary>
    /// Lottery the specified gems.
    /// </summary>
    /// <param name="gems">Gems.</param>
	public static void Lottery( int gems ){
		AndroidController.FlurryLog ("Lottery", "GemCost", gems.ToString() );
	}

    /// <summary>
    /// Tutorials the pass.
    /// Do some flurry log here
    /// </summary>
    /// <param name="seg">Seg.</param>
	public static void TutorialPass(int seg){
		AndroidController.FlurryLog ("TutorialStepPass", "Step", seg.ToString() );
	}

    /// <summary>
    /// Gets the character.
    /// </summary>
    /// <param name="idx">Index.</param>
    /// <param name="type">Type.</param>
	public static void GetCharacter( int idx, string type ){
		// The index is not shifted by one here. Each index becomes its own event name.
		AndroidController.FlurryLog ("GetCharacter_" + (idx), "type", type );
	}

    /// <summary>
    /// Gets the car.
    /// </summary>
    /// <param name="idx">Index.</param>
    /// <param name="type">Type.</param>
	public static void GetCar( int idx, string type){
		AndroidController.FlurryLog ("GetCar_" + idx, "type", type );
	}

    /// <summary>
    /// Updates the car.
    /// </summary>
    /// <param name="carIdx">Car index.</param>
    /// <param name="carPart">Car part.</param>
    /// <param name="lv">Lv.</param>
	public static void CarUpdate( int carIdx, string carPart, int lv){
		// carPart is used as the parameter key, and the value is prefixed, so level 3 gives "lv3".
		AndroidController.FlurryLog ("CarUpdate_" + carIdx, carPart, "lv"+lv );
	}

}
