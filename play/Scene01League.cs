/*
 * Builds the league career screen at run time inside the scene's existing Canvas, wiring each
 * created component to TheLeagues, the tab manager and the page scripts. A tab button and a page
 * group are made for each name in one loop, so tabs.tabs and tabs.pages stay matched by index, and
 * pages[0], [1] and [2] are the league, gym and skills pages used below. Prefabs are built once
 * and handed to the scripts that spawn rows, sliders, tokens, stats and shop items. The final pass
 * over the pages must follow every page's Column call, and the three windows share the scene's
 * EventSystem and the play button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The league career's front end, which TheLeagues shows in that mode only: three tabs (the
    /// league page with the table, both teams' skills, the next match, the news and lifetime stats;
    /// the gym with the shop; the skills), the play button, the squad screen and the promotion,
    /// relegation and final windows.
    /// </summary>
    static void LeagueFrontEnd()
    {
        // Both lookups take the first instance found, so a TheLeagues, an EventSystem and an
        // object named Canvas must already exist when this runs.
        TheLeagues leagues = Object.FindObjectOfType<TheLeagues>();
        EventSystem events = Object.FindObjectOfType<EventSystem>();
        leagues.frontEnd = Kit.Group("FrontEnd", GameObject.Find("Canvas").transform, true);
        Transform fe = leagues.frontEnd.transform;
        // The play button is made first because the tab manager and all three windows at the end
        // point back at it.
        Button play = Kit.Button("Play", fe, leagues.PlayNextMatch);

        TabsManager tabs = Kit.Add<TabsManager>("TabsManager", fe);
        tabs.backButton = play;
        foreach (string name in new[] { "League", "Gym", "Skills" })
        {
            Button tab = Kit.Button(name + "Tab", fe, null);
            // The tab variable is declared inside the loop, so each listener selects its own
            // button and not the last one made.
            tab.onClick.AddListener(() => tabs.SelectButton(tab));
            tabs.tabs.Add(tab);
            tabs.pages.Add(Kit.Group(name + "Page", fe, false));
        }

        // The league page.
        Transform page = tabs.pages[0].transform;
        leagues.tableHolder = Kit.Ui("Table", page).transform;
        leagues.rowPrefab = EngineLoop.Prefab(Kit.Add<TMPro.TextMeshProUGUI>("Row"));
        leagues.separatorPrefab = EngineLoop.Prefab(Kit.Add<LeagueSeparator>("LeagueSeparator"));
        leagues.nextMatchText = Kit.Add<TMPro.TextMeshProUGUI>("NextMatch", page);
        // One slider prefab is shared by both team displays below.
        AttributeSlider slider = EngineLoop.Prefab(Kit.Add<AttributeSlider>("AttributeSlider"));
        foreach (string name in new[] { "PlayerTeamDisplay", "NextOpponentDisplay" })
        {
            TeamProfileDataDisplay display = Kit.Add<TeamProfileDataDisplay>(name, page);
            display.sliderPrefab = slider;
            leagues.TeamProfileDisplays.Add(display);
        }
        Kit.Add<DrillDownInfo>("DrillDownInfo", fe);
        Kit.Add<NewsTicker>("NewsTicker", page);
        Kit.Add<LifetimeStats>("LifetimeStats", page).pieChartPrefab = EngineLoop.Prefab(Kit.Add<PieChartStat>("PieChart"));

        // The squad screen, opened from the league page.
        SquadMgmtManager squad = Kit.Add<SquadMgmtManager>("SquadMgmtManager", fe);
        squad.canvasGroup = Kit.Group("SquadCanvas", squad.transform, false);
        squad.pitchDiagram = Kit.Ui("PitchDiagram", squad.canvasGroup.transform).transform;
        squad.draggablePrefab = EngineLoop.Prefab(Kit.Add<DraggableObject>("Token"));
        squad.frontPageTeamList = Kit.Add<TMPro.TextMeshProUGUI>("SquadList", page);
        squad.squadButton = Kit.Button("Squad", page, squad.Open);
        squad.teambuttonList = Kit.Add<TeamList>("TeamList", squad.canvasGroup.transform);
        // The squad list gets exactly seven player buttons, each with a Name label and drag
        // support linked back to the squad manager.
        for (int i = 0; i < 7; i++)
        {
            Button b = Kit.Button("Player" + (i + 1), squad.teambuttonList.transform, null);
            Kit.Add<TMPro.TextMeshProUGUI>("Name", b.transform);
            b.gameObject.AddComponent<ControllerDragPlayerSupport>().squad = squad;
            squad.teambuttonList.playerButtons.Add(b);
        }
        Kit.Column(squad.canvasGroup, Kit.Button("SquadBack", squad.canvasGroup.transform, squad.ClickedBack));
        Kit.Column(tabs.pages[0], squad.squadButton);

        // The gym: a train button for each skill group, named as TheGym's disciplines, and the shop.
        page = tabs.pages[1].transform;
        TheGym gym = Kit.Add<TheGym>("TheGym", page);
        gym.statPrefab = EngineLoop.Prefab(Kit.Add<StatIncrease>("StatIncrease"));
        // One train button and one bar for each KMTeamAttribute value. Adding to allSliders,
        // allButtons and allTrainButtons in the same pass keeps the three lists aligned by index.
        // Each bar runs from 0 to 1 and starts at 0.
        foreach (KMTeamAttribute a in System.Enum.GetValues(typeof(KMTeamAttribute)))
        {
            TrainButton train = Kit.Button(a.ToString(), page, null).gameObject.AddComponent<TrainButton>();
            train.ourSlider = Kit.Slider(a + "Bar", page, 0, 1, 0);
            // Captures this pass's own train component, so each button trains its own attribute.
            train.GetComponent<Button>().onClick.AddListener(() => gym.Train(train));
            gym.allSliders.Add(train.ourSlider);
            gym.allButtons.Add(train.GetComponent<Button>());
            gym.allTrainButtons.Add(train);
        }
        GymMan man = Kit.Add<GymMan>("GymMan", page);
        foreach (string part in new[] { "gym_man_hair", "gym_man_torso", "gym_man_arms", "gym_man_legs" })
        {
            man.parts.Add(Kit.Add<Image>(part, man.transform));
            // Reads back the image just added, the last entry, and gives it a sprite named after
            // its part.
            man.parts[man.parts.Count - 1].sprite = new Sprite { name = part };
        }
        Shop shop = Kit.Add<Shop>("Shop", page);
        shop.shopItemPrefab = EngineLoop.Prefab(Kit.Add<ShopItem>("ShopItem"));
        foreach (string section in new[] { "Torso", "Head", "Heart", "Legs" })
        {
            // foreach gives each closure its own section variable, so each button passes its own
            // section name to the shop.
            Kit.Button(section, shop.transform, () => shop.ClickedButton(section));
        }
        Kit.Column(tabs.pages[1], gym.allButtons.ToArray());

        // The skills the cutscenes unlock, locked until then.
        page = tabs.pages[2].transform;
        MinorSkillManager skills = Kit.Add<MinorSkillManager>("MinorSkillManager", page);
        // Its canvas is drawn by the scene's camera, which places the tooltip at the anchor.
        skills.myCanvas = Kit.Add<Canvas>("SkillsCanvas", page);
        skills.myCanvas.worldCamera = Object.FindObjectOfType<Camera>();
        string[] types = { "Dash", "TacklePoss", "Passing", "Aftertouch", "Sprint" };
        for (int i = 0; i < types.Length; i++)
        {
            Button b = Kit.Button(types[i] + "Skill", page, null);
            MinorSkill skill = b.gameObject.AddComponent<MinorSkill>();
            skill.ourUpgradeType = types[i];
            // upgradeDescriptions is indexed in step with types, so it needs at least five entries
            // in the same order as the skill names.
            skill.ourText = upgradeDescriptions[i];
            skill.ourButton = b;
            skills.allMinorSkills.Add(skill);
        }
        Kit.Column(tabs.pages[2], skills.allMinorSkills.ConvertAll(m => (Selectable)m.ourButton).ToArray());
        foreach (CanvasGroup p in tabs.pages)
        {
            // Runs after every page's Column call, so each page's metapoint takes whatever
            // FirstSelected that page holds by then. Each page is expected to carry a
            // FirstSelectedButton at this point.
            p.GetComponent<FirstSelectedButton>().metapoint = p.GetComponent<FirstSelectedButton>().FirstSelected;
        }

        // The windows over the front end: promotion, relegation, the final.
        TransferWindow transfer = Kit.Add<TransferWindow>("TransferWindow", fe);
        transfer.group = Kit.Group("TransferCanvas", transfer.transform, false);
        // The chained assignment stores the same OK button object in both button and ourButton;
        // the world cup window below sets only ourButton.
        transfer.button = transfer.ourButton = Kit.Button("TransferOk", transfer.group.transform, transfer.PressButton).gameObject;
        transfer.eventSystem = events;
        transfer.buttonOnClose = play.gameObject;
        DemotedWindow demoted = Kit.Add<DemotedWindow>("DemotedWindow", fe);
        demoted.group = Kit.Group("DemotedCanvas", demoted.transform, false);
        demoted.button = demoted.ourButton = Kit.Button("DemotedOk", demoted.group.transform, demoted.PressButton).gameObject;
        demoted.eventSystem = events;
        demoted.buttonOnClose = play.gameObject;
        WorldCupPreamble cup = Kit.Add<WorldCupPreamble>("WorldCupPreamble", fe);
        cup.group = Kit.Group("WorldCupCanvas", cup.transform, false);
        cup.ourButton = Kit.Button("WorldCupOk", cup.group.transform, cup.PressButton).gameObject;
        cup.eventSystem = events;
        cup.buttonOnClose = play.gameObject;
    }
}
