// Scene 5: the legacy save-slot menu (MainMenuControllerScript), a second start menu with its own
// ship screen, loading bar, save slots, options and quit. Nothing in the game loads it; the host
// starts there with --scene 5. Built with the start menu's helpers.
using System;
using System.Reflection;
using TMPro;
using TelraVan;
using UnityEngine;
using UnityEngine.UI;
using static Host.StartMenuScene;

namespace Host
{
    /// <summary>
    /// Builds scene 5 around one MainMenuControllerScript, which Game.Start registers as build
    /// setting 5.
    /// </summary>
    public static class LegacyMenuScene
    {
        public static void Build()
        {
            // The controller's own object is the scene root, so the top-level menu objects hang
            // under its transform.
            MainMenuControllerScript legacy = Host.Build.Obj<MainMenuControllerScript>("LegacySaveSlotMenu");
            Transform root = legacy.transform;
            // This Put must come first: the lines below read MainMenuLoadingScreen,
            // SteamUserInfoGO, NewGameYesNo, QuitYesNoGo, LoadGameMenuGO, BrawlMenuGO and
            // OptionsMenuGO long before Wire runs at the end.
            Put(legacy, root, "CurrentBuildDetailsTMP StartScreenVersionNumberTMP MenuWarningText !DebugPanelGO !MainMenuLoadingScreen !LoadGameMenuGO !BrawlMenuGO !OptionsMenuGO"
                + " !QuitYesNoGo !NewGameYesNo SteamUserInfoGO");
            legacy.MenuWarningText.text = "All save slots are used";
            // Made by hand rather than through Put. It starts inactive and gets a label child.
            legacy.ShipSelectScreen = Host.Build.Obj("LegacyShipSelectScreen", root, false);
            Label(legacy.ShipSelectScreen, "Choose a ship");
            // Needs MainMenuLoadingScreen from the first Put, so the bar can sit under the loading
            // screen.
            Put(legacy, legacy.MainMenuLoadingScreen.transform, "LoadingProgressBarImage");
            Put(legacy, legacy.SteamUserInfoGO.transform, "SteamAvatarImage SteamNameTMP SteamPercentageCompleteTMP");

            // Local helper: builds a labelled MageBasicButtonScript button, hooks the action to
            // its Button when one is given, and stores that Button in the controller field named
            // field. A null action leaves the button with no listener, as the invisible buttons
            // need.
            void Click(string field, Transform parent, string label, Action action)
            {
                MageBasicButtonScript button = Button<MageBasicButtonScript>(field, parent, label);
                Button b = button.GetComponent<Button>();
                // Wrapped in a lambda because an Action does not convert to the UnityAction that
                // AddListener takes.
                if (action != null) b.onClick.AddListener(() => action());
                Set(legacy, field, b);
            }
            Click("InvisibleBut", root, null, null);
            // The lambda reads LongTermMemory.longTermMemory only when the button is clicked, so
            // it reaches the save keeper made with scene 0's kept objects.
            Click("ContinueBut", root, "Continue", () => LongTermMemory.longTermMemory.ContinueGameFromButton());
            Click("NewGameBut", root, "New game", legacy.OpenNewGameYesNoPanel);
            Click("LoadGameBut", root, "Load game", () => legacy.SetMenuType(MainMenuControllerScript.StartMenuType.LoadGameMenu));
            Click("BrawlBut", root, "Brawl", () => legacy.SetMenuType(MainMenuControllerScript.StartMenuType.BrawlMenu));
            Click("OptionsBut", root, "Options", () => legacy.SetMenuType(MainMenuControllerScript.StartMenuType.OptionsGraphicsMenu));
            Click("QuitBut", root, "Quit", legacy.OpenQuitYesNoPanel);
            Click("NewGameYesBut", legacy.NewGameYesNo.transform, "Yes", () => LongTermMemory.longTermMemory.NewSaveGameFromButton());
            Click("NewGameNoBut", legacy.NewGameYesNo.transform, "No", legacy.CloseNewGameYesNoPanel);
            Click("QuitYesBut", legacy.QuitYesNoGo.transform, "Yes", null);
            // Added after Click because OnClickQuit belongs to the MageBasicButtonScript that
            // Click itself creates on this button.
            legacy.QuitYesBut.onClick.AddListener(legacy.QuitYesBut.GetComponent<MageBasicButtonScript>().OnClickQuit);
            Click("QuitNoBut", legacy.QuitYesNoGo.transform, "No", legacy.CloseQuitYesNoPanel);

            Transform load = legacy.LoadGameMenuGO.transform;
            // LoadGameMenuGO comes from the first Put; this call fills the load menu's own fields
            // under it.
            Put(legacy, load, "LoadMenuWarningText LoadControlInstructionsGO !DeleteYesNoGO LoadMenuContentParentTransform");
            legacy.LoadMenuWarningText.text = "All save slots are used";
            Label(legacy.LoadControlInstructionsGO, "Select a slot to load it, DeleteItem to delete it");
            Click("LoadInvisBut", load, null, null);
            Put(legacy, legacy.DeleteYesNoGO.transform, "DeleteYesNoTMP");
            // The slot to delete is read from _saveHolderSelectedByYesNo at the moment Yes is
            // clicked, and the panel closes after the delete.
            Click("DeleteYesBut", legacy.DeleteYesNoGO.transform, "Yes", () => { legacy.DeleteSaveGame(legacy._saveHolderSelectedByYesNo); legacy.CloseDeleteYesNoPanel(); });
            Click("DeleteNoBut", legacy.DeleteYesNoGO.transform, "No", legacy.CloseDeleteYesNoPanel);
            // The inactive holder leaves the slot template and its children inactive in the
            // hierarchy, so `screen` lists none of them.
            Transform prefabs = Host.Build.Obj("LegacyPrefabs", root, false).transform;
            SaveHolderScript slot = Host.Build.Obj<SaveHolderScript>("SaveSlot", prefabs);
            // A delegate closed over slot binds LoadSlot's holder parameter to the slot, which
            // gives the parameterless UnityAction that a Button's click wants.
            slot.gameObject.AddComponent<Button>().onClick.AddListener((UnityEngine.Events.UnityAction)Delegate.CreateDelegate(
                typeof(UnityEngine.Events.UnityAction), slot, typeof(LegacyMenuScene).GetMethod(nameof(LoadSlot), BindingFlags.NonPublic | BindingFlags.Static)));
            slot.gameObject.AddComponent<TextMeshProUGUI>().text = "Save slot";
            // Here Put takes slot, so these names fill SaveHolderScript fields on the slot itself;
            // the next line reads CurrentSaveImage.
            Put(slot, slot.transform, "SaveImage !CurrentSaveImage SaveInfoTMP SaveLevelDetailsTMP SaveProgressTMP");
            Label(slot.CurrentSaveImage.gameObject, "Current");
            // The filled slot becomes the template the controller copies for its saves.
            legacy.SaveGameInfoButtonHolderPrefabGO = slot.gameObject;

            Label(legacy.BrawlMenuGO, "Brawl");
            Click("BrawlInvisBut", legacy.BrawlMenuGO.transform, null, null);
            Transform options = legacy.OptionsMenuGO.transform;
            foreach (var (tab, menuField, invisible, type) in new[] {
                ("GraphicsOptionsButton", "OptionsGraphicsMenuGO", "GraphicsInvisBut", MainMenuControllerScript.StartMenuType.OptionsGraphicsMenu),
                ("AudioOptionsButton", "OptionsAudioMenuGO", "AudioInvisBut", MainMenuControllerScript.StartMenuType.OptionsAudioMenu),
                ("ControlOptionsButton", "OptionsControlsMenuGO", "ControlsInvisBut", MainMenuControllerScript.StartMenuType.OptionsControlsMenu),
                ("ProgressOptionsButton", "OptionsProgressMenuGO", "ProgressInvisBut", MainMenuControllerScript.StartMenuType.OptionsProgressMenu) })
            {
                // The tab label is the menu type without Options and Menu: OptionsGraphicsMenu
                // becomes GraphicsMenu, then Graphics. Each foreach pass has its own type, so each
                // lambda opens its own menu.
                Click(tab, options, type.ToString().Replace("Options", "").Replace("Menu", ""), () => legacy.SetMenuType(type));
                Put(legacy, options, "!" + menuField);
                // Reads back by reflection the menu object that the previous line placed, so it
                // must follow that line; the invisible button goes inside that menu.
                Click(invisible, ((GameObject)typeof(MainMenuControllerScript).GetField(menuField).GetValue(legacy)).transform, null, null);
            }

            Transform graphics = legacy.OptionsGraphicsMenuGO.transform;
            // Local helper: makes an object under the graphics menu with a GraphicUIObjectsScript
            // of the given type and an info text child.
            GraphicUIObjectsScript Graphic(string name, GraphicUIObjectsScript.UIObjectType type)
            {
                GraphicUIObjectsScript g = Host.Build.Obj(name, graphics).AddComponent<GraphicUIObjectsScript>();
                g.uiObjectType = type;
                g.InfoTMP = Host.Build.Text(name + "InfoTMP", g.transform);
                return g;
            }
            foreach (var (go, field, type) in new[] { ("ResDDGO", "ResTMPDropdown", GraphicUIObjectsScript.UIObjectType.resDD),
                ("DisplayDDGO", "DisplayTMPDropDown", GraphicUIObjectsScript.UIObjectType.displayDD) })
            {
                GraphicUIObjectsScript g = Graphic(go, type);
                g.thisDropDown = g.gameObject.AddComponent<TMP_Dropdown>();
                // The dropdown's caption is the info text, so the chosen option shows there.
                g.thisDropDown.captionText = g.InfoTMP;
                // The method group resolves to the OnClick that fits each event's argument: an int
                // for dropdowns here, none for the buttons and a bool for the toggles below.
                g.thisDropDown.onValueChanged.AddListener(g.OnClick);
                // Stores the dropdown's object in the field named go and the dropdown itself in
                // the field named field.
                Set(legacy, go, g.gameObject);
                Set(legacy, field, g.thisDropDown);
            }
            // DisplayPanel is the same object as DisplayDDGO.
            legacy.DisplayPanel = legacy.DisplayDDGO;
            // The framerate control is made before the loop so that all three buttons, itself
            // included, link to it; the loop reuses it instead of making a second FramerateBut.
            GraphicUIObjectsScript fps = Graphic("FramerateBut", GraphicUIObjectsScript.UIObjectType.FPSButton);
            foreach (var (field, type) in new[] { ("FramerateBut", GraphicUIObjectsScript.UIObjectType.FPSButton), ("VSyncBut", GraphicUIObjectsScript.UIObjectType.VSyncButton),
                ("AABut", GraphicUIObjectsScript.UIObjectType.AAButton) })
            {
                GraphicUIObjectsScript g = field == "FramerateBut" ? fps : Graphic(field, type);
                g.thisButton = g.gameObject.AddComponent<Button>();
                g.thisButton.onClick.AddListener(g.OnClick);
                g.LinkedUIObject = fps;
                Set(legacy, field, g.thisButton);
            }
            foreach (var (field, type) in new[] { ("FullscreenToggle", GraphicUIObjectsScript.UIObjectType.fullScreenToggle), ("AFToggle", GraphicUIObjectsScript.UIObjectType.AFToggle) })
            {
                GraphicUIObjectsScript g = Graphic(field, type);
                g.thisToggle = g.gameObject.AddComponent<Toggle>();
                g.thisToggle.onValueChanged.AddListener(g.OnClick);
                Set(legacy, field, g.thisToggle);
            }
            // Runs last because Wire fills only serialized fields that are still empty. Run
            // earlier, it would place blank children in fields that are set by hand above.
            Host.Build.Wire(legacy);
            // Placed after Wire, so anything Wire put in this field is cleared again.
            legacy.ButtonToReturnTo = null; // set as a sub-menu is left: none at the start
        }

        // A save slot's click: load that slot. Bound to the slot prefab's holder, so each copy loads its own.
        static void LoadSlot(SaveHolderScript holder) => LongTermMemory.longTermMemory.LoadGameFromButton(holder.SaveNumber);
    }
}
