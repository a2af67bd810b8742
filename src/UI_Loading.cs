/*
 * Sits in the loading scene and moves on to the scene held in the static currentLoadScene; it also
 * saves progress when the app pauses. Before the hard court loads, a player with no recorded
 * training is switched into training mode.
 */
using UnityEngine;

public class UI_Loading : MonoBehaviour {

    public enum LoadScene
    {
        mainMenu,
        hardcourt
    }

    /// <summary>
    /// Set before this scene loads and read once in Start.
    /// </summary>
    public static LoadScene currentLoadScene = LoadScene.mainMenu;

    void Start()
    {
        this.gameObject.SetActiveRecursively(true);

       switch(currentLoadScene)
        {
            case LoadScene.mainMenu:
                Application.LoadLevel("main_start_UI");
                break;

            case LoadScene.hardcourt:
                if (!GameData.readHasTranning())
                {
                    GameRule.SaveGameMode(GameRule.GameMode.TRANNING);
                }
                GameState.SetGameState(GameState.gameState.GAME_START);
                Application.LoadLevel("hardcourt");
                break;

        }
    }



    /// <summary>
    /// pauseStatus is not read, so this saves on both pause and resume. Match info is saved in
    /// grand slam or world tour, or in training entered from one of them.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        GameData.Save();
        if (GameRule.currentGameMode == GameRule.GameMode.GRAND_SLIM || GameRule.currentGameMode == GameRule.GameMode.WORLD_TOUR)
        {
            SaveCurrentMatchInfo();
        }

        if (GameRule.currentGameMode == GameRule.GameMode.TRANNING)
        {
            if (GameRule.lastGameMode == GameRule.GameMode.GRAND_SLIM || GameRule.lastGameMode == GameRule.GameMode.WORLD_TOUR)
            {
                SaveCurrentMatchInfo();
            }
        }
    }

    public void SaveCurrentMatchInfo()
    {
        int currentWorldTourMode = GameData.readWorldTourMode();

        // State 1 skips saving. State -1, written by CoinRotate.StartGame, becomes 0. Any other
        // value is left as it is and saving continues.
        if (GameData.readWorldTourSaveState(currentWorldTourMode) == 1)
        {
            return;
        }
        else if (GameData.readWorldTourSaveState(currentWorldTourMode) == -1)
        {
            GameData.saveWorldTourSaveState(currentWorldTourMode, 0);
        }

        if (GameRule.WorldTourMode[currentWorldTourMode] == true)
        {
            GameData.saveWorldTourSaveCurrentMatchNumber(currentWorldTourMode, GameRule.WT1000CurrentMatch);
        }
        else
        {
            GameData.saveWorldTourSaveCurrentMatchNumber(currentWorldTourMode, GameRule.GSCurrentMatch);
        }

        GameData.saveWorldTourSaveAINumber(currentWorldTourMode, UI_TourInfo.playerVsAI[0, 1]);

        // Flattens the 16×2 pairing table into 32 slots: column 0 fills slots 0–15 and column 1
        // fills 16–31, so row 3 lands in slots 3 and 19.
        for (int i = 0; i < 16; i++)
        {
            GameData.worldTourSaveAIPLayers[currentWorldTourMode, i] = UI_TourInfo.playerVsAI[i, 0];
            GameData.worldTourSaveAIPLayers[currentWorldTourMode, i + 16] = UI_TourInfo.playerVsAI[i, 1];
        }

        GameData.saveWorldTourSaveAIPlayers(currentWorldTourMode);

    }
}
