using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The game scene: Mother and the managers it names, the mode menus and the tutorial.
    /// </summary>
    static void Scene01()
    {
        GameObject cam = Camera();
        cam.AddComponent<ProCamera2DCinematics>();
        cam.AddComponent<ProCamera2DShake>();
        cam.AddComponent<Colorful.Blend>();
        Kit.Events();

        Mother mother = Kit.Add<Mother>("Mother");
        Kit.Add<GameDataManager>("GameDataManager");
        Kit.Add<InputManager>("InputManager");
        Kit.Add<GameStateManager>("GameStateManager");
        Kit.Add<TeamManager>("TeamManager");
        Kit.Add<UIManager>("UIManager");
        Kit.Add<PitchManager>("PitchManager");
        Kit.Add<PostProcessManager>("PostProcessManager");
        Kit.Add<LeagueGameplayManager>("LeagueGameplayManager");
        Kit.Add<XPManager>("XPManager");
        Kit.Add<TheLeagues>("TheLeagues");
        Kit.Add<CameraStateManager>("CameraStateManager");
        Kit.Add<WeatherManager>("WeatherManager");
        Kit.Add<TheTimer>("TheTimer");
        Kit.Add<PauseManager>("PauseManager");
        Kit.Add<SkillsManager>("SkillsManager");
        Kit.Add<SkinManager>("SkinManager");
        Kit.Add<BulletTimeManager>("BulletTimeManager");
        Kit.Add<PlayerHighlight>("PlayerHighlight");
        Kit.Add<PassingData>("PassingData");
        Kit.Add<TackleGrabIdentifier>("TackleGrabIdentifier");
        Kit.Add<Ball>("Ball");

        GameObject canvas = Kit.Ui("Canvas");
        Kit.Add<QuickPlayMenu>("QuickPlayMenu", canvas.transform);
        Kit.Add<DailyPlayMenu>("DailyPlayMenu", canvas.transform);
        Kit.Add<TrainingManager>("TrainingManager");
    }
}
