/*
 * Drives an agent's thought bubble each frame: it shows an icon for the agent's chosen action and,
 * for planters, a countdown tied to the planter's cooldown. Start finds the owning agent two
 * levels up and three named children, and hides all three; Update does nothing until the agent has
 * chosen an action, then mirrors the bubble to the agent's facing and sets which children show.
 */
using UnityEngine;
using System;

public class ThoughtBubble : MonoBehaviour
{
    private Agent parentAgent;
    private GameObject timer;
    private GameObject timerNumber;
    private GameObject content;

    public ThoughtBubble()
    {

    }

    public void Start()
    {
        // Relies on the bubble sitting under the agent's first child, where ActivateThoughtBubble
        // places it.
        parentAgent = this.transform.parent.parent.GetComponent<Agent>();
        timer = this.transform.FindChild("ThoughtBubbleTimer").gameObject;
        timerNumber = this.transform.FindChild("ThoughtBubbleTimerNumber").gameObject;
        content = this.transform.FindChild("ThoughtBubbleContent").gameObject;

        timer.SetActiveRecursively(false);
        timerNumber.SetActiveRecursively(false);
        content.SetActiveRecursively(false);
    }

    public void Update()
    {
        if (parentAgent == null) return;
        // -1 means no action has been chosen yet, so the bubble stays empty.
        if (parentAgent.ActionPerformed < 0) return;

        int action;
        // Planters show their current grid choice every frame; other agents show the last action
        // recorded.
        if (parentAgent is PlanterAgent)
        {
            action = (int)(parentAgent as PlanterAgent).GetActionFromGrid();
        }
        else
        {
            action = parentAgent.ActionPerformed;
        }

        //when the agent is facing right
        if (parentAgent.transform.localScale.x < 0)
        {
            this.transform.localScale = new Vector3(-2, 2, 2);
            this.transform.localPosition = new Vector3(-2, 2, 0.0f);
        }
        else //the agent is facing left
        {
            this.transform.localScale = new Vector3(2, 2, 2);
            this.transform.localPosition = new Vector3(2, 2, 0.0f);
        }

        if (parentAgent is PlanterAgent)
        {
            PlanterAgent planterAgent = parentAgent as PlanterAgent;
            // The timer hides only when the choice is index 0 or lower and the cooldown is over;
            // any other choice, or cooldown left, shows it.
            if (action <= 0 && planterAgent.CooldownTime <= 0)
            {
                timer.SetActiveRecursively(false);
                timerNumber.SetActiveRecursively(false);
            }
            else
            {
                timer.SetActiveRecursively(true);
                timerNumber.SetActiveRecursively(true);
                timer.transform.localPosition = new Vector3(-0.1f, 0.15f, -0.01f);
                timerNumber.transform.localPosition = new Vector3(-0.1f, 1.0f, -0.03f);
                content.transform.localPosition = new Vector3(-0.1f, 0.25f, -0.01f);

                // Shows the truncated seconds plus one, e.g. 2.3 s shows 3 and 0 shows 1.
                timerNumber.GetComponent<SpriteText>().Text = ((int)planterAgent.CooldownTime + 1).ToString();

                PackedSprite timerSprite = timer.GetComponent<PackedSprite>();
                timerSprite.PlayAnim(0);
                // The frame is the remaining fraction of wanderingTimeAfterAction times the frame
                // count, e.g. 1.5 of 3 s over 8 frames gives frame 4.
                timerSprite.SetCurFrame((int)(planterAgent.CooldownTime / planterAgent.wanderingTimeAfterAction * timerSprite.GetCurAnim().GetFrameCount()));
            }
        }
        else
        {
            timer.SetActiveRecursively(false);
            timerNumber.SetActiveRecursively(false);
            content.transform.localPosition = new Vector3(-0.1f, 0.15f, -0.01f);
        }

        if (action < 0)
        {
            content.SetActiveRecursively(false);
        }
        else
        {
            content.SetActiveRecursively(true);
            // The animation is picked by the name of the agent's type and played with the action
            // index, then paused so one still icon remains.
            content.GetComponent<PackedSprite>().PlayAnim(Enum.GetName(typeof(GameEntityManager.AgentType), Managers.GameEntity.GetAgentType(parentAgent)), action);
            content.GetComponent<PackedSprite>().PauseAnim();
        }
    }
}
