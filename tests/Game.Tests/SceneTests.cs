using System;
using System.IO;
using ComponentEngine;
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void LocalPlayerBornFromItsMessageIsKeptByIdAndFreedWhenTheAccountQuits()
	{
		string root = GameRun.Root;
		PlayerLoop.Setup(Path.Combine(root, "Resources"), Path.Combine(Path.GetTempPath(), "SceneTests-" + Guid.NewGuid().ToString("N")));
		new GameObject("Control").AddComponent<Control>();
		GameRun.RunUntil(() => Control.gameStatus == Control.STATUS_LOGO, 300);

		// A scene as SceneManager.LoginScene and Control.OnSceneWasLoaded leave it: a core whose
		// local player is 7, its limits, a camera for the player to follow.
		SceneManager.sceneCore = new DomeSceneCore();
		SceneManager.sceneCore.LocalPlayerId = 7;
		SceneManager.sceneCore.eSceneType = ESceneType.EScene;
		Control.sceneManager.InitSceneLimitData();
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		Control.sceneManager.GetCamera();
		Control.sceneManager.isLoadingSceneCompleted = true;

		// The model's bundle: the engine stand-in reads any file as an empty prefab.
		Directory.CreateDirectory(Resource.S_DIR + "a");
		File.WriteAllBytes(Resource.S_DIR + "a/m_hero", new byte[1]);

		// The local player's born data, queued as LoginScene queues it.
		MilitaryBornSync born = new MilitaryBornSync();
		born.iRealId = 7;
		born.bigType = EUnitType.EPlayer;
		born.strName = "hero";
		born.strModelName = "m_hero";
		born.iCamp = 1;
		born.combatPart.fMoveSpeed = 5000;
		born.bornPos = new Vector3(3, 0, 4);
		born.isEulerAngles = true;
		Control.assetManager.SetLocalPlayerAsset(born);
		GameRun.RunUntil(() => Control.gameStatus == Control.STATUS_GAMELOOP, 300);

		// Born, kept under its id, and the scene has started.
		Assert.Equal(Control.STATUS_GAMELOOP, Control.gameStatus);
		DomeUnitCore unit = SceneManager.sceneCore.GetUnit(7);
		Assert.NotNull(unit);
		GameObject model = unit.GameObject;
		Assert.Equal("hero", model.name);
		Assert.Same(model, PlayerManager.playerGameObject);
		Assert.True(Control.actorManager.moveTarget != null);
		Assert.True(SceneManager.isReady);

		// Quitting the account frees the actor and its model and goes back to the login window.
		Control.actorManager.QuitAccountFreeData();
		Host.Frames(2);
		Assert.Null(SceneManager.sceneCore.GetUnit(7));
		Assert.True(model == null);
		Assert.True(Control.actorManager.moveTarget == null);
		Assert.Equal(Control.STATUS_LOGIN, Control.gameStatus);
		Assert.NotNull(Control.guiManager.FindGUI(51));
	}
}
