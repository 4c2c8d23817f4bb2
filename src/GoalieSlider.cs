/*
 * Shows a goalie's current ineptitude on a slider, rescaled from 0–maxGoalieIneptitude onto 0–1,
 * and fades it out outside the Gameplay state; NotAGoalie destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoalieSlider : MonoBehaviour
{
    public Slider slider;
    public BallFinder ourBF;
    public CanvasGroup group;
    public float val;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        val = Maths.GetFloatAsBetween(ourBF.goalieIneptitudeActual,0f, ourBF.maxGoalieIneptitude,0f,1f);
        slider.value = val;

        bool showSlider = true;

        if (ourBF.controller.mother.gameStateMgr.currentGameState != GameState.Gameplay)
        {
            showSlider = false;
        }

        group.alpha = Mathf.Lerp(group.alpha, showSlider ? 1 : 0, 0.1f);
    }

    public void NotAGoalie()
    {
        // Removes the whole GameObject, not only this component.
        Destroy(gameObject);
    }
}
