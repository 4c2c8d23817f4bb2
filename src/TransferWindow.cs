/*
 * League promotion popup. SetInfoAndOpen fills in the title and blurb for a league number and then
 * opens the window. Open shows or hides the window, switching the button object, raycast blocking
 * and interactivity together. When opening, it also selects ourButton for pad or keyboard
 * navigation. Each frame a Kick press on the Rewired player closes the window.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class TransferWindow : MonoBehaviour {

    public Mother mother;
    public CanvasGroup group;
    public GameObject button;

    public TextMeshProUGUI leagueTitle;
    public TextMeshProUGUI leagueInfo;

    public EventSystem eventSystem;

    public GameObject ourButton;
    public GameObject buttonOnClose;

    /// <summary>
    /// Closing also hides the button and stops input; opening turns them back on.
    /// </summary>
    public void Open (bool on) {
        group.alpha = on == false ? 0 : 1;
        if (!on)
        {
            button.SetActive(false);
            group.blocksRaycasts = false;
            group.interactable = false;
        }
        else
        {
            button.SetActive(true);
            group.blocksRaycasts = true;
            group.interactable = true;
            // Gives controller navigation a starting selection; Update watches for this object
            // being selected.
            eventSystem.SetSelectedGameObject(ourButton);
        }
	}

    public void Update()
    {
        // Checked every frame whether the window is open or not, so Kick also calls Open(false)
        // when it is already closed.
        if (mother.inputManager.thisRewiredPlayer.GetButtonDown("Kick"))
        {
            PressButton();
        }

        //this would be a great opportunity for a a switch, but I couldn't be bothered to make it work
        //you are doing neither case properly
        if(eventSystem.currentSelectedGameObject == ourButton)
        {
            // Uses the legacy Input button named Submit; on its release selection moves to
            // buttonOnClose.
            if (Input.GetButtonUp("Submit"))
            {
                eventSystem.SetSelectedGameObject(buttonOnClose);
            }
        }
    }

    public void PressButton()
    {
        Open(false);
    }

    public void SetInfoAndOpen(int league)
    {
        // A league number with no case leaves the previous title and text in place, but the window
        // still opens.
        switch (league)
        {
            
            case 4:
                leagueTitle.text = " the CHAMPION LEAGUE";
                leagueInfo.text = "This is it. Football doesn't get any bigger or more harrowing than this - you've reached the tippy-top of the Big Boring British Spreadsheet of Football. However, only at the peak will you find true enlightenment  when you defeat the unbeaten and almighty Brazil United, and take home that World Cup. Good luck, but there's no 'luck' in football, only skills and hard work and big kicking.";
                break;
            case 3:
                leagueTitle.text = "LEAGUE THREE";
                leagueInfo.text = "It's been a long, boring, tiresome slog getting this far up The Leagues, but it kind of seems silly to stop now after you spent all that time scrabbling around on those brown muddy pitches. Just a little bit more effort and you'll be in the top 'main' League where it's all about merchandising and selling aftershave. That's the dream. Keep dreaming. Dream big.";
                break;
            case 2:
                leagueTitle.text = "LEAGUE TWO";
                leagueInfo.text = "What schoolboy didn't dream of this? Of playing in League Two, the middle league in a long list of football team names? You're on the up- your meteoric rise through the ranks hasn't gone unnoticed by a shadowy and sinister force. They're watching with great anticipation, and secretly hoping you fail. Don't give them the satisfaction.";
                break;
            case 1:
                leagueTitle.text = "LEAGUE ONE";
                leagueInfo.text = "WOW. it's just unbelievable that a ragtag bunch of no-hoper idiots could even put together a football team that lasted this long, let alone one that got promoted to League One. No more muddy puddles for you (unless you get demoted), it's lush green pitches and nightclubs all the way, now. One tabloid newspaper has described you as 'middling', but don't worry about it too much, their business model and falling numbers mean they won't be around for long. Enough about them, this is your moment! Enjoy it!";
                break;
            case 0:
                // Only the title is set here, so leagueInfo keeps whatever text it last held.
                leagueTitle.text = "PREMIERE LEAGUE";
                break;
        }
        Open(true);
    }
}
