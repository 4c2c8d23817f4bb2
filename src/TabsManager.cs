/*
 * Runs a tabbed menu in which each Button in tabs shows the CanvasGroup page at the same index.
 * Selecting a tab recolours it, rewires controller navigation among the other tabs, the page's
 * first control and the back button, then hides every page but the chosen one. Start takes the
 * first tab's colours as the defaults and selects that tab, so tabs and pages must line up index
 * for index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TabsManager : MonoBehaviour
{
    public List<Button> tabs;
    public List<CanvasGroup> pages;
    public int currentTab;

    public Color SelectedCol;
    public Color UnselectedCol;

    ColorBlock defaultColourBlock;

    public Selectable backButton;

    // Use this for initialization
    void Start()
    {
        // Captured before any recolouring, so unselected tabs can be restored to the first tab's
        // original look.
        defaultColourBlock = tabs[0].colors;
        SelectedCol = tabs[0].colors.pressedColor;
        UnselectedCol = tabs[0].colors.normalColor;

        SelectButton(tabs[0]);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SelectButton(Button b) {
        for (int i = 0; i < tabs.Count; i++) {
            if (tabs[i] == b) {
                currentTab = i;

                // A fresh ColorBlock leaves every field that is not set below at its zero default.
                ColorBlock newCol = new ColorBlock();
                newCol.normalColor = SelectedCol;
                newCol.highlightedColor = defaultColourBlock.pressedColor;
                newCol.pressedColor = defaultColourBlock.pressedColor;
                newCol.colorMultiplier = 1;
                newCol.fadeDuration = 0.1f;

                tabs[i].colors = newCol;

                // FixNav links tabs only for indexes 0 to 2 and needs at least three tabs.
                FixNav(i);
            } else {
                tabs[i].colors = defaultColourBlock;
            }
        }

        SetCurrentPageActive();
    }

    void FixNav(int index) {
        // For each selected index, the two other tabs are chained left and right with open outer
        // ends, and both point down to the page's first control. The selected tab's own navigation
        // is not changed.
        if (index == 0)
        {
            SetNavLeft(tabs[1], null);
            SetLeftRightNav(tabs[1], tabs[2]);

            Selectable target = GetPageTarget(index);
            SetNavDown(tabs[1], target);
            SetNavDown(tabs[2], target);
        }
        else if (index == 1)
        {
            SetLeftRightNav(tabs[0], tabs[2]);

            Selectable target = GetPageTarget(index);
            SetNavDown(tabs[0], target);
            SetNavDown(tabs[2], target);
        }
        else if (index == 2)
        {
            SetNavRight(tabs[1], null);
            SetLeftRightNav(tabs[0], tabs[1]);

            Selectable target = GetPageTarget(index);
            SetNavDown(tabs[0], target);
            SetNavDown(tabs[1], target);
        }

        FixBackNav(pages[index].GetComponent<FirstSelectedButton>().metapoint.GetComponent<Selectable>());
    }

    Selectable GetPageTarget(int index) {
        // The page's first-selected setup runs before its target control is looked up.
        FirstSelectedButton.DoFirstSelect(pages[index]);
        return FirstSelectedButton.Find(pages[index]).GetComponent<Selectable>();
    }

    void SetLeftRightNav(Selectable left, Selectable right) {
        SetNavLeft(right, left);
        SetNavRight(left, right);
    }

    void SetNavLeft(Selectable b, Selectable t) {
        if (b == null) {
            return;
        }

        // Navigation is a struct, so it is copied, edited and assigned back; editing b.navigation
        // in place would not compile.
        Navigation n = b.navigation;
        n.selectOnLeft = t;
        b.navigation = n;
    }

    void SetNavRight(Selectable b, Selectable t) {
        if (b == null)
        {
            return;
        }

        Navigation n = b.navigation;
        n.selectOnRight = t;
        b.navigation = n;
    }

    /// <summary>
    /// Unlike the left and right setters, this one has no null guard, so b must not be null.
    /// </summary>
    void SetNavDown(Selectable b, Selectable t)
    {
        Navigation n = b.navigation;
        n.selectOnDown = t;
        b.navigation = n;
    }

    void FixBackNav(Selectable target) {
        Navigation back = backButton.navigation;
        back.selectOnUp = target;
        back.selectOnRight = target;
        backButton.navigation = back;
    }

    public void SetCurrentPageActive() {
        foreach (CanvasGroup p in pages) {
            p.alpha = 0f;
            p.interactable = false;
            p.blocksRaycasts = false;
        }

        // The loop above also hid the current page, so it has to be shown again after the loop.
        pages[currentTab].alpha = 1f;
        pages[currentTab].interactable = true;
       pages[currentTab].blocksRaycasts = true;
    }
}
