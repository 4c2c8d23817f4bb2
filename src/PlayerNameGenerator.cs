/*
 * Builds a pool of display names by pairing each first name with a randomly chosen surname, then
 * hands the names out at random without repeats. The pool is filled lazily on the first
 * GenerateName call, guarded by GeneratedNameList, and each call removes the name it returns, so
 * the pool shrinks by one per call. Templates in patterns hold ^firstname and ^surname tokens that
 * are replaced with the chosen words.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerNameGenerator : MonoBehaviour
{
    /// <summary>
    /// Shared pool: GenerateNameList appends to it and GenerateName removes from it. Names already
    /// in the list when it is first filled stay in the pool alongside the generated ones.
    /// </summary>
    public List<string> allPotentialNames;
    /// <summary>
    /// Set after the first fill, so later calls keep drawing from the shrinking pool instead of
    /// appending another batch.
    /// </summary>
    bool GeneratedNameList = false;


    /// <summary>
    /// Name templates, one picked per first name. With a single entry, Random.Range(0, 1) always
    /// yields index 0, so every name is the first name, a space, then the surname.
    /// </summary>
    private string[] patterns = {
        "^firstname ^surname"
    };

    /// <summary>
    /// Each entry produces exactly one pool name, so generation adds as many names as this array
    /// has entries; a first name listed twice yields two pool entries.
    /// </summary>
    private string[] firstnames = { 
        "Chaz",
        "Chad",
        "Chopper",
        "Joey",
        "Bazzle",
        "Josh",
        "Cameron",
        "Bazza",
        "Todd",
        "Spit",
        "Hitler",
        "Shane",
        "Shay",
        "Vegas",
        "Dalton",
        "Maximum",
        "Hashtag",
        "Thrash",
        "Jizz",
        "Ronno",
        "Deano",
        "Dean",
        "Steveo",
        "Jake",
        "Jax",
        "Jaz",
        "Fizz",
        "Fox",
        "Solarium",
        "Teddy",
        "Gazzo",
        "Hazzo",
        "Hazzer",
        "Hax",
        "Baz",
        "Biz",
        "Tucker",
        "Shazzer",
        "Rex",
        "Raxx",
        "Kezza",
        "Drake",
        "Drax",
        "Draxx",
        "Drez",
        "Johnny",
        "Jonno",
        "Willo",
        "Whizzer",
        "Wazzer",
        "Ugz",
        "Hammo",
        "Duz",
        "Rian",
        "Dayniel",
        "Jymmi",
        "Fraza",
        "Jakk",
        "Jimmy",
        "Henro",
        "Lux",
        "Laz",
        "Lad",
        "Laddo",
        "Jumbo",
        "Jimbo",
        "Wayne",
        "Wazza",
        "Chase",
        "Dan",
        "Danny",
        "Denny",
        "Ace",
        "Red",
        "Joe",
        "Spuddo",
        "Horatio",
        "Luz",
        "Mongo",
        "Milton",
        "Mazza",
        "Frobert",
        "Diss",
        "Drake",
        "Kanya",
        "Kinzo",
        "Kinga",
        "Bozza",
        "Baggo",
        "Don",
        "Quinn",
        "Jakx",
        "J-Pop",
        "J-Man",
        "Justyn",
        "Clyve",
        "Clyde",
        "Bigwig",
        "Z",
        "Xan",
        "Zan",
        "J-Blo",
        "Jonster",
        "Doz",
        "Faff",
        "Fuzzo",
        "T",
        "Hurston",
        "Dwazz",
        "Skill",
        "Topper",
        "Fang",
        "Bang",
        "Z-dop",
        "Sazz",
        "Tazz",
        "Bigz",
        "Hitt",
        "Roldonio",
        "Trazz",
        "Fazz",
        "G-G",
        "Fest",
        "Bruv",
        "Xyvier",
        "Xavid",
        "Xaniel",
        "X-man",
        "X-Bibble",
        "The Z",
        "Gold",
        "Chainz",
        "Hyzz",
        "Popz",
        "Rood",
        "Rude",
        "Dude",
        "Jolyon",
        "Zolyon",
        "Zoltor",
        "Jwyl",
        "Juzztyn",
        "Frazzle",
        "Archie",
        "Vi-Vi"
    };

    /// <summary>
    /// Surnames are sampled with replacement, so several first names can end up with the same
    /// surname.
    /// </summary>
    private string[] surnames = {
        "Flashheart",
        "Dynamo",
        "Swift",
        "Roaster",
        "Humpington",
        "Madman",
        "Fizzle",
        "Frazzler",
        "Electron",
        "Zipper",
        "Wallop",
        "Bamboozle",
        "Basher",
        "Chops",
        "Hunter",
        "Scanters",
        "Sterling",
        "Sublime",
        "Showboater",
        "Dazzler",
        "Marshall",
        "Flash",
        "Jinx",
        "Raven",
        "Steele",
        "Scott",
        "Chaste",
        "Toronto",
        "Beckfield",
        "Swish",
        "DeLux",
        "Plush",
        "Gallant",
        "Swank",
        "Dapper",
        "Blaze",
        "Jet",
        "Flame",
        "Charisma",
        "Gallop",
        "Sprint",
        "Speed",
        "Sailboat",
        "Hurtle",
        "Scooter",
        "Spy",
        "Coolman",
        "English",
        "DeBriton",
        "Zing",
        "Napper",
        "Zapper",
        "Zappo",
        "Xav",
        "Freeman",
        "Blazer",
        "Trailblazer",
        "Blingo",
        "Zapp",
        "Biffy",
        "Killzone",
        "Chazman",
        "Dropzone",
        "Danger",
        "Slick",
        "Hoodwink",
        "Blade",
        "Rapier",
        "Maverick",
        "Jacknife",
        "Deadeye",
        "Kicker",
        "Xavier",
        "Wazwaz",
        "Bumbles",
        "Zazz",
        "Lehr",
        "Harrington",
        "Zooney",
        "Zole",
        "Bizzo",
        "Hangz",
        "Nyle",
        "Stone",
        "Rock",
        "Hardo"
    };

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void GenerateNameList() {

        // The loop runs once per first name rather than once per template, so every first name
        // appears in the pool as many times as it is listed.
        for (int i = 0; i < firstnames.Length; i++){
            // Unity's integer Random.Range excludes the upper bound, which keeps the index inside
            // patterns.
            int randomPattern = Random.Range(0, patterns.Length);
            string pattern = patterns[randomPattern];

            // Replace returns a new string, so the result must be reassigned, and a token that is
            // absent from the template is left alone. For example, "^firstname ^surname" with Chaz
            // and Dynamo becomes "Chaz Dynamo".
            pattern = pattern.Replace("^firstname", firstnames[i]);
            pattern = pattern.Replace("^surname", surnames[Random.Range(0, surnames.Length)]);
            allPotentialNames.Add(pattern);

        }

    }

    /// <summary>
    /// Returns a random name from the pool and removes it. After as many calls as the pool held,
    /// counting both generated and preset names, the pool is empty.
    /// </summary>
    public string GenerateName() {
        if (!GeneratedNameList) {
            GenerateNameList();
            GeneratedNameList = true;
        }

        // Picks a uniform index in 0..Count-1. Removing that entry right after means each pool
        // entry is handed out at most once.
        int random = Random.Range(0, allPotentialNames.Count);
        string toGive = allPotentialNames[random];
        allPotentialNames.RemoveAt(random);
        return toGive;
    }
}
