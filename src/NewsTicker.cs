/*
 * Builds one long line of randomly assembled joke headlines, slides it leftward across the screen,
 * and also shows the local clock. Start waits until the team generator has produced team profiles.
 * It then fills the player story list, splits the profiles into the player's team and the rest,
 * and joins twenty random stories plus a closing block. WaitToScroll puts the text on screen and,
 * four seconds later, sets the flag that lets Update move it. Each story is either a team story,
 * drawing on the split profiles, or a player story built from a job, a generated name and an entry
 * of the player story list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class NewsTicker : MonoBehaviour
{
    /// <summary>
    /// Receives the whole ticker string in WaitToScroll. Update moves the text by lowering the
    /// local x of its RectTransform.
    /// </summary>
    public TextMeshProUGUI newsText;
    /// <summary>
    /// Supplies the name placed between the job title and the story text in each player story.
    /// </summary>
    public PlayerNameGenerator ourNameGen;
    /// <summary>
    /// Its allTeamProfiles list holds back Start until it has entries, and PrepTeamProfiles splits
    /// it using PlayerTeamName. Its profiles supply team names and won, lost and drawn counts.
    /// </summary>
    public TeamGenerator teamGenerator;
    /// <summary>
    /// Collects the full ticker string in Start; it only reaches the screen once WaitToScroll
    /// copies it into newsText.
    /// </summary>
    private string ourText;
    /// <summary>
    /// Stays false until four seconds after the text is shown, so Update leaves the text still
    /// until then.
    /// </summary>
    private bool scroll;
    /// <summary>
    /// Scroll speed in local units per second; Update multiplies it by Time.deltaTime.
    /// </summary>
    private float speed = 48f;
    /// <summary>
    /// Built once by GeneratePlayerStories. A player story picks one entry at random, so the same
    /// entry can appear more than once in one ticker.
    /// </summary>
    private List<string> allStories;
    /// <summary>
    /// Recreated from scratch on every GenerateTVShow call, so it keeps nothing between calls.
    /// </summary>
    private List<string> allTVShows;
    /// <summary>
    /// Recreated from scratch on every GenerateMagazine call, so it keeps nothing between calls.
    /// </summary>
    private List<string> allMagazines;
    /// <summary>
    /// Rebuilt by PrepTeamProfiles to hold every profile whose name differs from the player's team.
    /// Team stories pick their main and rival teams from here.
    /// </summary>
    public List<TeamProfile> nonPlayerTPs;
    /// <summary>
    /// The profile whose name matches the player's team name, ignoring case. It is left unchanged
    /// if no profile matches.
    /// </summary>
    public TeamProfile playerTP;
    /// <summary>
    /// Shows the local clock as hours and minutes, refreshed every frame by Update.
    /// </summary>
    public TextMeshProUGUI time;

    /// <summary>
    /// Runs as a coroutine so it can wait before building anything. The order of the calls below
    /// matters, because GenerateNewsStory needs both allStories and the split team lists filled
    /// first.
    /// </summary>
    IEnumerator Start()
    {
        // Checks once per frame. If the list never fills, no text is ever assigned and the ticker
        // never scrolls.
        while (teamGenerator.allTeamProfiles.Count == 0) { yield return null; }

        GeneratePlayerStories();
        // Must run before the loop below, since team stories index nonPlayerTPs and read playerTP.
        PrepTeamProfiles();
        // The opening banner comes first. Every story appended after it carries its own trailing
        // separator, so no extra joining is needed.
        ourText = "BONG! Here is the Football News  |  ";
        // Each of the twenty stories is drawn independently, so the same headline can appear
        // twice.
        for (int a = 0; a < 20; a++)
        {
            ourText += GenerateNewsStory();
        }
        // The closing block is appended twice in a row after the stories.
        string endText = "THAT IS THE END OF THE NEWS FOR TODAY  |  NO MORE NEWS  |  THERE IS NO MORE NEWS  |  THE NEWS HAS ENDED  |  JUST THE FOOTBALL NEWS, OBVIOUSLY  |  THERE'S STILL PROPER 'NEWS' NEWS, JUST NO MORE FOOTBALL NEWS  |  ";
        ourText += endText + endText;
        // A long run of spaces ends the string, so blank space trails the last text as it scrolls.
        ourText += "                                                                                                                                                                                                                                      ";
        // Scrolling is handed to a separate coroutine so the text can be shown now and moved
        // later; Start itself ends here.
        StartCoroutine(WaitToScroll());
    }

    /// <summary>
    /// Because WaitForSeconds counts scaled game time, a Time.timeScale of zero would keep scroll
    /// false and the text still.
    /// </summary>
    private IEnumerator WaitToScroll()
    {
        // The text is assigned only here, so it appears once all stories are built, not piece by
        // piece.
        newsText.text = ourText;
        yield return new WaitForSeconds(4f);
        scroll = true;
    }

    /// <summary>
    /// Runs every frame. It moves the ticker only after WaitToScroll has set scroll, but refreshes
    /// the clock every time.
    /// </summary>
    void Update()
    {
        // The text moves left by speed local units per second (0.8 a frame at 60 fps), whatever the
        // frame rate. Nothing stops or wraps it, so it keeps moving off to the left.
        if (scroll)
        {
            // Vector3 is a struct, so the position is read, changed and written back. Changing the
            // returned copy alone would not move the text.
            Vector3 pos = newsText.rectTransform.localPosition;
            pos.x -= speed * Time.deltaTime;
            newsText.rectTransform.localPosition = pos;
        }


        // The clock runs even while Start is still waiting for team profiles. DateTime.Hour is 0
        // to 23 and both parts are zero-padded, so 9:05 in the morning shows as 09:05 and 9:30 in
        // the evening as 21:30.
        DateTime ourTime = DateTime.Now;
        time.text = ourTime.Hour.ToString("00") + ":" + ourTime.Minute.ToString("00");

    }

    /// <summary>
    /// Random.Range with integer bounds excludes the upper bound, so r is 0, 1 or 2. Zero gives a
    /// team story, and one or two give a player story. That is one third team stories and two
    /// thirds player stories, about seven and thirteen of the twenty on average.
    /// </summary>
    private string GenerateNewsStory()
    {
        int r = UnityEngine.Random.Range(0, 3);
        if (r == 0)
        {
            return GetTeamStory();
        }
        else if (r == 1)
        {
            return GetStoryAboutPlayer();
        }
        else if (r == 2)
        {
            return GetStoryAboutPlayer();
        }

        return "";
    }

    /// <summary>
    /// Joins a job title, a freshly generated name and one random entry of allStories, for example
    /// a striker's name followed by "has got a new haircut". It ends with the wide "  |  "
    /// separator. allStories must already be filled, which Start ensures by calling
    /// GeneratePlayerStories first.
    /// </summary>
    private string GetStoryAboutPlayer()
    {
        string newStory = string.Empty;
        newStory += GetJob();
        // GenerateName is called for each story, so every player story gets its own name.
        newStory += " " + ourNameGen.GenerateName() + " " + allStories[UnityEngine.Random.Range(0, allStories.Count)];
        newStory += "  |  ";
        return newStory;
    }

    /// <summary>
    /// Each branch draws a new Random.value, so the chances are 10% Goldkeeper and 45% each for
    /// Striker and Defender. For example, a first draw of 0.3 skips the first branch, and a second
    /// draw of 0.7 then gives Defender.
    /// </summary>
    private string GetJob()
    {
        if (UnityEngine.Random.value < 0.1f)
        {
            return "Goldkeeper";
        }
        else if (UnityEngine.Random.value < 0.5f)
        {
            return "Striker";
        }
        else
        {
            return "Defender";
        }
    }

    /// <summary>
    /// Replaces allStories with a fresh list each time it runs. The transfer fee, TV shows and
    /// magazine spliced in below are chosen once, when the list is built. Every later use of those
    /// entries in the same ticker therefore repeats the same figure and names.
    /// </summary>
    private void GeneratePlayerStories()
    {
        allStories = new List<string>();

        allStories.Add("has been arrested on suspicion of doing some drugs");
        allStories.Add("has been celebrating the launch of his new book 'KICKING BALLS ABOUT FOR A LIVING'");
        allStories.Add("rigorously defending his actions at a nightclub on Saturday night");
        allStories.Add("has appeared at the magistrate's court for the second day of his hearing");
        allStories.Add("told reporters on his lawn he 'never touched her' and it was 'all lies'");
        allStories.Add("has appeared at the premiere of a new movie, despite his upcoming trial");
        allStories.Add("signed a deal with fashion label 'Twatzo' for upwards of $300,000,000");
        allStories.Add("defended his actions on the pitch during the match, calling them 'justified'");
        allStories.Add("has got a new haircut");
        allStories.Add("has said he 'doesn't understand what all the fuss is about' and that it was 'all nothing, really'");
        allStories.Add("insists again that he 'isn't racist' as the turmoil over his racist comments rumbles into a third week...");
        allStories.Add("has posed for a photo opportunity with a dying fan for nearly three minutes, before climbing into his sports car and driving home to his big gold mansion");
        allStories.Add("said he thinks his salary is 'fully justified' and that if nurses wanted to earn that sort of money they should be 'out kicking balls, not saving lives'");
        allStories.Add("bought a new helicopter today");
        allStories.Add("has admitted he's 'actually not 100%' on the rules of football...");
        // Range(11, 99) excludes 99, so the fee is 11 to 98 million; a draw of 42 gives "£42M".
        int r = UnityEngine.Random.Range(11, 99);
        allStories.Add("has signed a Transfer Deal worth over £" + r.ToString() + "M");
        allStories.Add("has confirmed his transfer to Cricket, saying football is 'kinda boring, really?'");
        allStories.Add("insists his wife is 'standing firmly by' him, despite recent allegations");
        allStories.Add("was photographed leaving a night club at 11pm on the night before the Big Match, well past when he should have been in bed.");
        // Each of these four GenerateTVShow calls picks separately, so the four entries may name
        // different shows or the same one.
        allStories.Add("has signed a £50M deal to appear on the next series of " + GenerateTVShow());
        allStories.Add("insists he was right to appear on " + GenerateTVShow() + ", and that the incident was not his fault");
        allStories.Add("will appear on the next series of " + GenerateTVShow());
        allStories.Add("has stormed off the set of " + GenerateTVShow() + " mid-filming");
        allStories.Add("confirms movie contract, despite not being able to act");
        allStories.Add("denies being a racist");
        allStories.Add("confirms he cannot read past Playschool level. 'As long as it has a doggy and some simple colours, I'm fine,' he said in a statement");
        allStories.Add("announces an upcoming goodwill charity single, with proceeds going to his charity 'Sportscars for the Rich and Famous'");
        allStories.Add("did loads of lovely big, big kicks in the football match last week");
        allStories.Add("says he 'ran over a goose' and it 'really shook [him] up'");
        allStories.Add("denies it was his car involved in a drunken hit-and-run incident last Friday. 'Someone else's, mate,' he said. 'Nuffin' to do wiv me, yeah?'");
        allStories.Add("denies throttling a dog");
        allStories.Add("who is a married father of two, spotted leaving GLITZO nightclub at 3am with two young models");
        allStories.Add("is 'running for President... or King Minister, or whatever it is we have in this country. Him, yeah?'");
        allStories.Add("releases candid photographs taken in his underwear to 'spread awareness' of his abs");
        allStories.Add("kicks dogs");
        allStories.Add("has broken a fingernail and 'may not play' in this Saturday's upcoming Big Match. He is said to be 'devastated, but working through it'");
        allStories.Add("demolishes an orphanage to make way for a second driveway to house his classic car collection");
        allStories.Add("sets fire to a tree, says he 'wanted to see what would happen'");
        allStories.Add("is celebrating tonight after a series of lovely goals");
        allStories.Add("says the £440,000 found in an offshore account is part of his legitimate business earnings");
        allStories.Add("revealed that he doesn't pay tax, adding, 'Tax is for the poor'");
        allStories.Add("caught in another late night fracas");
        allStories.Add("caught arguing with a wall");
        allStories.Add("denies rumours he's playing for two teams at the same time");
        allStories.Add("broke down in tears yesterday, after grazing his knee. 'It nearly bled,' he wept");
        allStories.Add("suffers injury on the pitch: bruised elbow");
        allStories.Add("dies on the pitch");
        allStories.Add("put a cat in a bucket and threw it off a pier");
        allStories.Add("reveals new line of branded footwear aimed at pre-teens, on sale NOW for just £499.99 per shoe");
        allStories.Add("says he 'hates' the fans. 'They're all just awful, awful people,' he insists");
        allStories.Add("will miss his next match due to an addiction to hit video game The Swindle");
        allStories.Add("does an incredible 442, wins Manatee Match");
        allStories.Add("'excited' to open his Christmas presents");
        allStories.Add("admits to 'going toilet' in his shorts during the Big Game");
        allStories.Add("comes out as 'very, very racist... and proud of it!");
        allStories.Add("shares photo on Social Media of himself without a shirt on");
        allStories.Add("once killed a badger with a stick 'to see what it would feel like to feel something'");
        allStories.Add("broke down and cried at a post-match interview");
        allStories.Add("has told reporters he deserves much higher pay");
        allStories.Add("wants to spread awareness of Footballer Syndrome, which affects a person's ability to understand how the real world works");
        allStories.Add("says he 'prefers' Rugby");
        allStories.Add("says he was born with 'more genes' than so-called 'normal' people, allowing him to play Football much faster");
        allStories.Add("insists he doesn't understand what all the fuss is about and his comments are 'just how we speak where I'm from'");
        allStories.Add("says he was just 'telling it like it is' in a recent interview, and didn't mean to cause offence");
        allStories.Add("wants to build bridges with the video game community after his 'hurtful' comments");
        allStories.Add("used to get picked first every time at school. 'I was the best, everyone wanted me on their team. I was massively popular,' he says");
        allStories.Add("says people begrudge his high salary because they're 'jealous' of his popularity and good looks");
        allStories.Add("to marry pop starlet Jyzz Sanders next Summer in a lavish £25,000,000 ceremony");
        allStories.Add("announces he's dating movie actress Shauna Mulholland-McHolland");
        allStories.Add("announces he's separating from his wife to 'focus' on the more-important job of 'doing big goals and lovely kicks' in the Football");
        allStories.Add("says he's 'better than you. Better than all of you. Don't look me in the eyes.'");
        allStories.Add("photographed naked at a recent black tie charity event");
        allStories.Add("involved in raucous barbecue spit-roast incident");
        allStories.Add("won't rule out a transfer to the America Soccer Leagues, but admits he'd need to brush up on the rules because it looks 'more like rugby' and he wouldn't know what he was doing");
        allStories.Add("killed in petty squabble incident outside GLITZO nightclub");
        allStories.Add("killed in freak lemon accident");
        allStories.Add("injured by giant promotional football during photoshoot");
        allStories.Add("'terrified' and left 'in shock' after impromptu pitch invasion by herd of cows. 'Their eyes are all wrong', he says");
        allStories.Add("returns home after Human Hunting trip in Serbia. 'It was wild,' he said. 'We killed this one woman, and... God it was horrible and still somehow exciting?'");
        allStories.Add("back from holiday in big gold apartment somewhere sunny");
        // The magazine name arrives already wrapped in single quotes from GenerateMagazine.
        allStories.Add("has decorated his house 'quite tackily' says " + GenerateMagazine() + " in a recent expose. 'It's as if he's got no sense of style or grace, and has suddenly come into a large amount of money,' they said");
        allStories.Add("exposes himself to strangers in the park");
        allStories.Add("once kicked a swan's beak off. 'Only a swan, innit?' he said");
        allStories.Add("learns his first two-syllable word, mummy and daddy are said to be 'very proud'");
        allStories.Add("says, 'I don't think we should have to play when it's raining, it's horrible out there. Your shorts get all wet and sticky. We should only have to play when it's sunny and nice.'");
        allStories.Add("is retiring to dedicate more time to his family. 'I think I've got like 12 kids now or whatever,' he said. 'I should probably learn their names'");
        allStories.Add("couldn't string a coherent sentence together for an interview. It was just burbling nonsense");
        allStories.Add("reveals his dream job would be working in a supermarket. 'I'd just love to sit there all day going Beep Beep Beep,' he said");
        allStories.Add("doesn't know whether or not he's going to be able to kick the ball at the next match. 'It's so tiny,' he said, 'and the pitch is really big. The odds must be astronomical...'");
        allStories.Add("drives a car worth more than your house, if you even have a house");
        allStories.Add("owns four houses, all mansions. Most of them are empty, most of the time, they're just there driving property values up for no reason. 'Because I can,' he said");
        allStories.Add("was burgled during last week's game. 'How did they know I wasn't in?' he cried. The thieves stole his letterbox and did a wee in his garden. 'I'm shocked,' he added");
        allStories.Add("isn't newsworthy");
        allStories.Add("needed to run off to the toilet in the middle of the Big Game. 'I was pretty close to having a shocker,' he said");
        allStories.Add("has had his spine and pelvis removed. 'It'll make me a better player in the long run, I'm sure of it,' he whimpered");
        allStories.Add("is scared of lemons. 'Don't trust them,' he whimpered");
        allStories.Add("reportedly 'hates' stepping on the grass during a game. 'It just doesn't seem fair on the poor little blades of grass,' he said");
        allStories.Add("has started a charity for footballers. 'People just don't realise how expensive it is to maintain all those gold toilets in our mansions. We need every penny the public can afford to give,' he said");
        allStories.Add("caused confusion at a recent press event by waffling on about being 'The Space Police'");
        allStories.Add("is in love with a nice lady. They are both very rich and attractive and successful");
        allStories.Add("despises the poor. 'They keep turning up to watch me week-in, week-out,' he complained. 'It's creepy. I don't come to where they work and buy burgers or whatever it is they do'");
        allStories.Add("hates you. Just really really hates you. Can't even stand the thought of your existence, it's a real deep-seated scorn. He thinks you're beneath him");
        allStories.Add("thinks football should be played in silence. 'Dreadful noises the poor people are making while I'm doing my running around,' he said. 'You try running around with all that jeering and cheering going on, it's no wonder I fall over so regularly'");
    }

    /// <summary>
    /// Rebuilds its fourteen-name list on every call, stores it in allTVShows and returns one name
    /// wrapped in single quotes. For example, it may return 'Lovely Walks' with the quotes
    /// included. No earlier pick is remembered, so the same show can come up on consecutive calls.
    /// </summary>
    private string GenerateTVShow()
    {
        allTVShows = new List<string>();

        allTVShows.Add("Wow, Really?");
        allTVShows.Add("Celebrity Horse Shoving");
        allTVShows.Add("Don't Blame Me, I'm Just a Celebrity!");
        allTVShows.Add("Racist Undertones");
        allTVShows.Add("Celebrity Bum Pranks");
        allTVShows.Add("Celebrity Eating");
        allTVShows.Add("Celebrities Celebrate Celibacy");
        allTVShows.Add("Lovely Walks");
        allTVShows.Add("Big Celebrity Makeover");
        allTVShows.Add("Vapid Show Nightly");
        allTVShows.Add("NonsenseTV Urgleblarg");
        allTVShows.Add("OMWF-TV");
        allTVShows.Add("The Show Show");
        allTVShows.Add("Celebrity Shoes and Looking");

        return "'" + allTVShows[UnityEngine.Random.Range(0, allTVShows.Count)] + "'";
    }

    /// <summary>
    /// Works like GenerateTVShow, but over a thirteen-name list held in allMagazines, again quoted;
    /// it may return 'Kicking Magazine' including the quotes. GetTeamStory calls it several times
    /// per story, and each call rebuilds the list and picks independently.
    /// </summary>
    private string GenerateMagazine()
    {
        allMagazines = new List<string>();

        allMagazines.Add("Teenz-Pop Magazine");
        allMagazines.Add("Good Haircut Magazine");
        allMagazines.Add("Kicking Magazine");
        allMagazines.Add("Goals and Grass Magazine");
        allMagazines.Add("What Pitch? Magazine");
        allMagazines.Add("Hit Parade Magazine");
        allMagazines.Add("Cool Kidz Magazine");
        allMagazines.Add("Vidz and Tubez Magazine");
        allMagazines.Add("Gizza Look Magazine");
        allMagazines.Add("Fashun Magazine");
        allMagazines.Add("Weird Bottoms Magazine");
        allMagazines.Add("Copy Paste Magazine");
        allMagazines.Add("Racist Mail Magazine");

        return "'" + allMagazines[UnityEngine.Random.Range(0, allMagazines.Count)] + "'";
    }

    /// <summary>
    /// Splits the generator's profiles in one pass. A profile whose TeamName differs from
    /// PlayerTeamName, compared in upper case, goes into a new nonPlayerTPs list, and a matching
    /// one becomes playerTP. Names such as "Rovers" and "ROVERS" therefore count as the same team.
    /// </summary>
    private void PrepTeamProfiles()
    {
        // A fresh list each time, so running this again does not duplicate entries.
        nonPlayerTPs = new List<TeamProfile>();

        for (int a = 0; a < (teamGenerator.allTeamProfiles.Count); a++)
        {
            // Upper-casing both sides makes the match ignore letter case. A null TeamName or
            // PlayerTeamName would throw here.
            if (teamGenerator.allTeamProfiles[a].TeamName.ToUpper() != teamGenerator.PlayerTeamName.ToUpper())
            {
                nonPlayerTPs.Add(teamGenerator.allTeamProfiles[a]);
            }
            else
            {
                // A later match overwrites an earlier one, and the player's team never enters
                // nonPlayerTPs.
                playerTP = teamGenerator.allTeamProfiles[a];
            }

        }
    }

    /// <summary>
    /// Builds every team headline for this draw, then returns one picked at random, followed by a
    /// narrower " | " separator than player stories use. Because the whole list is built first,
    /// every embedded GenerateMagazine, GenerateTVShow, GetLargeSumOfMoney and GetRandomRule call
    /// runs each time, though only one headline is returned. It needs at least one entry in
    /// nonPlayerTPs and a playerTP with a name.
    /// </summary>
    private string GetTeamStory()
    {
        // Two indexes into nonPlayerTPs come from Helpers.GenerateRandomNumberNotSameTwice over 0
        // and Count. t1 names the team in most headlines, and t2 is the rival in the few that
        // mention two teams.
        int t1 = Helpers.GenerateRandomNumberNotSameTwice(0, nonPlayerTPs.Count);
        int t2 = Helpers.GenerateRandomNumberNotSameTwice(0, nonPlayerTPs.Count);

        string s1 = nonPlayerTPs[t1].TeamName;
        string s2 = nonPlayerTPs[t2].TeamName;

        List<string> allFootballStories = new List<string>();

        // Shows the chosen team's current counts; a team with three wins, one loss and two draws
        // reads "W 3, L 1, D 2".
        allFootballStories.Add(s1 + " INFO STATBLAST: W " + nonPlayerTPs[t1].Won + ", L " + nonPlayerTPs[t1].Lost + ", D " + nonPlayerTPs[t1].Drawn);
        // One number from 0 to 39,999 is shared by the next two headlines, so both report the same
        // count.
        int i = UnityEngine.Random.Range(0, 40000);
        allFootballStories.Add(s1 + " have done " + i + " goals this season");
        allFootballStories.Add(s1 + " have done " + i + " penalty fouls this season");

        allFootballStories.Add("Fans of " + s1 + " forced to apologise after riots, thousands banned from future matches");
        allFootballStories.Add(s1 + " have won " + nonPlayerTPs[t1].Won.ToString() + " games, which is down on last season");
        allFootballStories.Add(s1 + " found guilty of embezzlement, judge lets them off");
        allFootballStories.Add(s1 + "'s fans set fire to stadium, killing eight");
        allFootballStories.Add("The mascot for " + s1 + " forced to apologise for 'obscene act'");
        allFootballStories.Add("Poll finds " + s1 + "'s players 'Worst For Diving'");
        allFootballStories.Add("'If it's racist to say that then well yes I guess I am racist,' says " + s1 + "'s Manager");
        allFootballStories.Add("'I think maybe ghosts are real, there's definitely something there,' says " + s1 + "'s Manager");
        allFootballStories.Add(s1 + " 'looking forward' to rematch with " + s2);
        allFootballStories.Add("Fight breaks out in " + s1 + "'s dressing room over something pathetic");
        allFootballStories.Add(s1 + " 'Potentially all ghosts, I'm not sure,' insists Chairman");
        allFootballStories.Add(s1 + " 'hate going out to play when it's wet,' says Manager");
        allFootballStories.Add(s1 + " 'deserve much more pay and respect than this,' says Chairman");
        allFootballStories.Add(s1 + " all crash their sportscars on same night in 'unlikely' coincidence");
        allFootballStories.Add(s1 + " caught fielding one extra player per game. 'We'll keep a closer eye out in future', says the Umpire Union");
        allFootballStories.Add(s1 + " announce they're all dating players from " + s2);
        allFootballStories.Add(s1 + " caught engaging in 'embarrassing' blood ritual");
        allFootballStories.Add(s1 + " sets fire to Team Mascot 'for a laugh'");
        allFootballStories.Add("'I suspect " + s1 + " are all robots, under a false fleshy skin,' says Chairman of the Umpire Council");
        allFootballStories.Add(s1 + " caught laughing and pointing at a homeless man");
        allFootballStories.Add(s1 + " accused of match fixing");
        allFootballStories.Add(s1 + " found guilty of match fixing - £250 fine");
        allFootballStories.Add(s1 + " says " + s2 + " 'not good at football' and 'will lose' upcoming match");
        allFootballStories.Add(s1 + " win big-- at LOVE, that is! See the latest " + GenerateMagazine() + " for all the juicy details");
        allFootballStories.Add(s1 + " do a goal, crowd celebrates");
        allFootballStories.Add(s1 + " let a goal in the goal, crowd disappointed");
        allFootballStories.Add(s1 + " run around for an hour and fail to do any goals whatsoever - inquiry opened");
        allFootballStories.Add(s1 + " 'hate' playing football, according to secret poll");
        allFootballStories.Add("Undercover filming in " + s1 + "'s dressing room reveals a toxic, unpleasant culture that needs to be wiped out immediately. Scientists say it was growing on the walls in the shower, and has been scrubbed away now");
        allFootballStories.Add("Undercover filming with " + s1 + " reveals players to be dreadfully shallow people obsessed with money and fame and 'very little else'");
        allFootballStories.Add(s1 + " won't win the World Cup this year, according to Banzo the Psychic Cow. Banzo has successfully picked 50% of World Cup winners over the last decade - WOW!");
        allFootballStories.Add(s1 + " will definitely win the World Cup this year, according to Banzo the Psychic Cow");
        allFootballStories.Add(s1 + " potentially 'all ghosts' and 'this needs looking into immediately' says " + s2 + "'s Manager");
        allFootballStories.Add(s1 + " contests recent loss at the Big Game as they 'didn't understand the ball needs to go between the goalposts. A rematch is scheduled for next week");
        allFootballStories.Add("None of " + s1 + " can stand football, according to sources");
        allFootballStories.Add("All of " + s1 + " gifted free helicopters by local children's hospital in PR exercise. 'It's just so nice to get something back from the community at last' says the Manager");
        allFootballStories.Add("All of " + s1 + " to appear on the Christmas Special episode of " + GenerateTVShow());

        allFootballStories.Add(s1 + " do goals in Football match, everyone wowed");
        allFootballStories.Add(s1 + " suffer tragic loss as mascot is electrocuted in freak accident");
        allFootballStories.Add(s1 + " 'don't care' about Football, just 'in it for the money'");
        allFootballStories.Add(s1 + " circled an 8-year-old boy and shouted menacingly at him for an hour. 'Oh my God it was such an amazing laugh,' said the Goldkeeper");
        allFootballStories.Add(s1 + " worried about upcoming match, as they can't be bothered to play more if they slip down the leagues");
        allFootballStories.Add(s1 + " all circled around a homeless man and punched and kicked him until he was dead. 'It's our right as rich footballers to do whatever we want,' they insisted");
        allFootballStories.Add(s1 + " deny rumours they're lizard people from the planet Gorgzzthon XII. 'Seems unlikely,' said a spokesman");
        allFootballStories.Add(s1 + " fed up with all this 'running around'");
        allFootballStories.Add(s1 + " drove a bus into a petrol station and laughed");
        allFootballStories.Add(s1 + " have a collective IQ of nearly 42, the highest in the league");
        allFootballStories.Add(s1 + " have day jobs working at the supermarket. 'We just love the Beep Beep Beep noises on the checkout, drives us wild!' they all said in unison");

        // Headlines from here on name the player's own team through playerTP rather than a
        // randomly picked team.
        allFootballStories.Add(playerTP.TeamName + "'s manager named 'Top Best Upcoming Manager' at the Yearly Football Awards");
        allFootballStories.Add(playerTP.TeamName + "'s manager insists it's called 'football', not 'soccer'");
        allFootballStories.Add(playerTP.TeamName + " voted 'Most Likely To Collapse And Die', polls show");
        allFootballStories.Add("'I didn't know she was there,' insists " + playerTP.TeamName + " goldkeeper");
        allFootballStories.Add("'Sometimes I dream of giving it all up and just becoming, I don't know, like a butcher or a baker or something,' says " + playerTP.TeamName + " Coach");
        allFootballStories.Add(playerTP.TeamName + " dressing room 'smells of goat,' says insider");
        allFootballStories.Add(playerTP.TeamName + " struggling to make ends meet, according to leaky mole inside the club");
        allFootballStories.Add("Mysterious ooze found in " + playerTP.TeamName + "'s dressing room last month declared 'not of this planet' by scientists");
        allFootballStories.Add("The smart money's on " + playerTP.TeamName + " to lose their next game really embarrassingly");
        allFootballStories.Add("'Two Feet, One Ball: The " + playerTP.TeamName + " Story' goes on sale at all good bookshops. 14 copies sold");
        allFootballStories.Add(playerTP.TeamName + "'s team voted 'Best Haircuts' in " + GenerateMagazine());
        allFootballStories.Add(playerTP.TeamName + "'s team to appear in photoshoot for " + GenerateMagazine());
        allFootballStories.Add(playerTP.TeamName + " deny story in latest issue of " + GenerateMagazine());
        allFootballStories.Add(playerTP.TeamName + " feature heavily in this month's " + GenerateMagazine());
        allFootballStories.Add("Prime Minister declares " + playerTP.TeamName + " as 'my absolute favourite team', stocks tumble");
        allFootballStories.Add(playerTP.TeamName + " accused of misappropriating Club Funds to fund plastic ab surgery for players");
        allFootballStories.Add("Football 'not as complicated as I'd anticipated', says " + playerTP.TeamName + " manager");
        allFootballStories.Add(playerTP.TeamName + "'s manager says the sport has 'too many' rules and regulations, making it all 'quite hard work'");
        allFootballStories.Add(playerTP.TeamName + "'s manager thought the game would be 'much more fun to play' than it is, considers retirement");
        allFootballStories.Add(playerTP.TeamName + "'s manager says no, they're 'pretty sure it's Goldkeeper, with a D'");
        allFootballStories.Add(playerTP.TeamName + "'s manager is impressed with the team's staminae levels. 'They can go all day and night'");
        allFootballStories.Add(playerTP.TeamName + "'s manager thought playing football with the kickmen would be more fun, 'or at least funny. This is neither'");
        allFootballStories.Add(playerTP.TeamName + "'s manager is  considering filing for a refund, and is checking to see if it's still within the two hour time limit");
        allFootballStories.Add(playerTP.TeamName + "'s manager confused by ghosts. 'Not sure what's going on there', they said");
        allFootballStories.Add(playerTP.TeamName + "'s manager is denying they killed a man and hid the body. 'If I'd killed a man and hid the body, I'd definitely tell you', they said");
        allFootballStories.Add(playerTP.TeamName + "'s manager loves the rain. Loves it.");

        // Each score is 0 to 8, since the upper bound 9 is excluded.
        int ran1 = UnityEngine.Random.Range(0, 9);
        int ran2 = UnityEngine.Random.Range(0, 9);
        allFootballStories.Add("Results of the Women's Kickmen League:" + ran1 + ":" + ran2);
        // GetRandomRule returns the rule without quotes, so the quotes around it are added here.
        allFootballStories.Add("Chairman of the Football declares new Football rule: '" + GetRandomRule() + "'");
        allFootballStories.Add("New football game 'Super Arcade Football' goes on sale, provides excellent rendition of football experience");
        allFootballStories.Add("Football 'so, so good,' say football fans. 'We just love it, it's got it all. It's so exciting, we can't get enough!'");
        allFootballStories.Add("Cow falls over");
        allFootballStories.Add("Drawing of a football by artist Alfonz Pon-Pon sells for over £900,000,000");
        allFootballStories.Add("Watching football 'numbs the senses', scientists find");
        allFootballStories.Add("Football fans the world over cheer as favoured team wins");
        allFootballStories.Add("Football fans the world over disappointed as favoured team loses, this time");
        allFootballStories.Add("'We'll be back next year,' insists fan, apparently oblivious to the fact that football doesn't really have an 'end'");
        allFootballStories.Add("Football fans 'among the dullest people in the world', scientists declare");
        allFootballStories.Add("Video games about football 'better than the real thing', says Chairman of the Football");
        allFootballStories.Add("Football fan dies of excitement when ball nearly goes in goal");
        allFootballStories.Add("'I just love football so much' says mindless celebrity on latest episode of " + GenerateTVShow());
        allFootballStories.Add("Find out all the latest gossip about the Football in the latest issue of " + GenerateMagazine());
        allFootballStories.Add("Can they do it again? Brazil United shoot for their 1,138th World Cup Glory");
        allFootballStories.Add("Read all the football rules and happenings in " + GenerateMagazine());
        allFootballStories.Add("Video Game Players 'cooler' than Football Fans, study finds");
        // Each GetLargeSumOfMoney call draws again, so these three salary headlines can show
        // different figures.
        allFootballStories.Add("Average footballer salary now stands at " + GetLargeSumOfMoney());
        allFootballStories.Add("Footballers 'deserve' salary of over " + GetLargeSumOfMoney() + " for the 'difficult job they do', insist Managers");
        allFootballStories.Add("'I spent " + GetLargeSumOfMoney() + " on a pint of milk, it's what I thought they cost lol,' says Footballer");
        allFootballStories.Add("'Dog on the pitch! Dog on the pitch! No way, there's a dog on the pitch! Ha ha look at it, they're trying to catch it and - oh God - they can't, it's too fast! Ha ha this is amazing, there's a DOG on the PITCH oh my days I've never, ever seen anything like this in all my life this is amazing, a dog on the pitch!' says Football Fan");
        allFootballStories.Add("'It was cold,' says streaker");
        allFootballStories.Add("Umpires Union 'woefully underprepared' for barrage of new rules for next season, inquiry reports");
        allFootballStories.Add("Footballers are 'overpaid', say nurses. But what do nurses know about the economics of the football industry? Nothing, that's what. They should stick to what they're good at (saving lives) and let US handle the kicking and prancing about");
        allFootballStories.Add("Football arena 'very muddy' after recent rain, warn officials. 'Be careful out there, it's very very muddy indeed and one slip and you could badly graze your knee,' they warned");
        allFootballStories.Add("BREAKING: goalposts have been 6 inches more narrow than regulation. Several 'non-goals' should have gone in, say officials. 'I mean this just discounts the entire season so far, really,' they added");
        allFootballStories.Add("BREAKING: football inquiry finds football just 'the same thing over and over' and needs 'something else adding to zhuzh it up'. 'Not sure what though, we're all ears,' say the Union");
        allFootballStories.Add("Football used in latest Big Match found to be 'crammed to bursting point' with thousands of live wasps. 'I mean, we were moments from disaster,' says Harry Binglebongle of the Football Safety Association. What the wasps were doing there or how this happened remains a mystery, but foul play is suspected.");
        allFootballStories.Add("The Football Health and Safety Executive dies doing a keepy-uppy. Developing.");
        allFootballStories.Add("BREAKING: 'concrete in football' prank goes disastrously wrong");
        allFootballStories.Add("Dead football players 'can still serve a purpose', claims Professor Hank Jangles. 'The technology works fine, all I need is half a dozen more signoffs and the Undead Footy League can have its inaugural match");
        allFootballStories.Add("DID YOU KNOW? You've been pronouncing 'football' wrong all your life? It's actually 'Fut-bowl'. Now you know!");
        allFootballStories.Add("HAVE YOU TRIED shouting at the TV screen when the football's on? Science now confirms it really does help your team do a goal! Wow!");
        allFootballStories.Add("BREAKING: scientists calculate the man-hours poured into the Football Industry over the last century, declare their results 'heart-breaking'. 'I mean, where we'd be now if we'd focussed our efforts, it's just... I mean... wow. Yeah, heartbreaking,' said Henry Boffinton of Axbury University");
        allFootballStories.Add("Scientists discover football 'isn't filling that void in your life' and you need to really address what's *really* wrong. 'You can't go on like this,' they said");
        allFootballStories.Add("SPONSORED: buy footballs, football-related paraphenalia, football lager, football shoes, football whatever just buy it. Buy it all. Anything with football on it, doesn't matter what it is, QUICK buy it");

        // The pick gives each headline an equal chance. Stories about other teams, about the
        // player's team and about football in general therefore come up in proportion to how many
        // of each were added.
        return allFootballStories[UnityEngine.Random.Range(0, allFootballStories.Count)] + " | ";
    }

    /// <summary>
    /// r is 2 to 8 because the upper bound 9 is excluded, so the amount is a multiple of 100,000
    /// from 200,000 to 800,000. The "#,###" format inserts the current culture's group separator,
    /// so r = 3 gives "£300,000" where commas group digits.
    /// </summary>
    private string GetLargeSumOfMoney()
    {
        int r = UnityEngine.Random.Range(2, 9);
        int amount = r * 100000;
        return "£" + amount.ToString("#,###");
    }

    /// <summary>
    /// Rebuilds a list of twenty rules on each call and returns one at random without quotes. The
    /// caller in GetTeamStory adds the quotes.
    /// </summary>
    private string GetRandomRule()
    {
        List<string> allRules = new List<string>();

        allRules.Add("No shoes to be worn after Half-Time");
        allRules.Add("No shoes to be worn before Half-Time");
        allRules.Add("Shoes must be worn at all times");
        allRules.Add("Shoes can only be worn for the first third of a game");
        allRules.Add("No barking like a dog");
        allRules.Add("No heavy petting");
        allRules.Add("No guns");
        allRules.Add("No more crotchless shorts");
        allRules.Add("No more taking your top off at the end and running around covered in sweat. Unhygienic");
        allRules.Add("No monkeys dressed like footballers");
        allRules.Add("Team Kits can no longer be covered in grass in an attempt to 'blend in'");
        allRules.Add("No squirting lemons into the enemy's eyes");
        allRules.Add("No being mean in the arena");
        allRules.Add("No racism");
        allRules.Add("Goals on a wednesday count double");
        allRules.Add("Player salaries must not be under £400,000 per week");
        allRules.Add("No jumping");
        allRules.Add("No headers");
        allRules.Add("No looking like you're going to kick the ball and then at the last minute not kicing the ball, it's confusing");
        allRules.Add("No using your hands (unless you're the Goldkeeper)");

        return allRules[UnityEngine.Random.Range(0, allRules.Count)];
    }
}
