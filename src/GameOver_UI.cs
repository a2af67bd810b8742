using UnityEngine;

/// <summary>
/// Root of the in-match overlay prefab UI/GameOver_UI. Show opens the panel that
/// currentGameOverMode names; Hide closes the whole overlay and brings the HUD back.
/// No Awake of its own: MonoInstance.Awake must set instance while the prefab is created.
/// </summary>
public class GameOver_UI : MonoInstance<GameOver_UI> {
	public enum ShowGameOverMode{
		GAME_PAUSE,			//pause button, Escape or app paused
		SINGLE_GAME_OVER,	//a game has ended
		ALL_GAME_OVER,		//the match has ended
	};

	/// <summary>
	/// Set by whoever opens the overlay (Playing_UI on pause, the scoring at the end of a game or
	/// of the match, UI_buyCoin on its return) before UI_Playing_Controller.ShowGameOver.
	/// </summary>
	public static ShowGameOverMode currentGameOverMode = ShowGameOverMode.SINGLE_GAME_OVER;

	public UI_Playing_Controller uiPlayingCtrl;

	public GamePause uiGamePause;
	public SingleGameOver uiSingleGameOver;
	public QuickPlayGameOver uiQuickPlayGameOver;
	public AllGameOver uiAllGameOver;
	public TheSamePart uiTheSamePart;

	public void Show(UI_Playing_Controller uiPlayingCtrl1){
		uiPlayingCtrl = uiPlayingCtrl1;
		// Every panel (Withdraw included) starts hidden, so only the one named below shows.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;

		// A match that the scoring has ended shows its result whatever mode is left over.
		if(currentGameOverMode == ShowGameOverMode.GAME_PAUSE){
			uiTheSamePart.Show();
			uiGamePause.Show();
		}
		else if(currentGameOverMode == ShowGameOverMode.ALL_GAME_OVER || GameRule.shouldShowGameOver){
			if(GameRule.currentGameMode == GameRule.GameMode.QUICK_PLAYER){
				uiQuickPlayGameOver.Show();
			}
			else{
				uiAllGameOver.Show();
			}
		}
		else{
			uiTheSamePart.Show();
			uiSingleGameOver.Show();
		}
	}

	/// <summary>
	/// Closes every panel. The HUD hid itself on pause, so it is shown again here.
	/// </summary>
	public void Hide(){
		gameObject.SetActiveRecursively(false);
		uiPlayingCtrl.uiPlaying.Show(uiPlayingCtrl);
	}
}
