/*
 * Main menu state: it loads config, the user profile and the leagues in that order, since leagues
 * read both. It sets the menu name before base.Init, then preloads and initialises the ScrollMenu.
 */
using UnityEngine;
using RalraLia;
using GFramework;
using QuariRix.Config;

public class MainMenuState : BaseState
{
    public override bool Init()
    {
        Singleton<ConfigManager>.instance.Init();
        Singleton<UserProfile>.instance.Load();
        Singleton<LeagueManager>.instance.Init();

        mUIMenuName = "MainMenu";
       
        base.Init();
        ScrollMenu scrollMenu = mUIMenu as ScrollMenu;
        scrollMenu.PreLoad();
        scrollMenu.Init();


        return true;
    }
}
