// Stand-in for the sprite and GUI kit (PackedSprite, SpriteText, UIButton, UIButton3D,
// UIPanelManager, UIPanelBase, UIPanelTab, UIStateToggleBtn): nothing is drawn; sprites keep their
// named animations and run their frames, texts keep their text, and panels show and hide.
using System;
using System.Linq;
using UnityEngine;

/// <summary>A named animation of a sprite: its frame count, speed and whether it loops.</summary>
[Serializable]
public class TextureAnim
{
    public string name;
    public int frameCount = 1;
    public float framesPerSec = 10;
    public bool loop;

    public TextureAnim() { }
    public TextureAnim(string name, int frameCount, bool loop) { this.name = name; this.frameCount = frameCount; this.loop = loop; }
    public int GetFrameCount() { return frameCount; }
}

public class PackedSprite : MonoBehaviour, IDrawn, IColored
{
    public TextureAnim[] textureAnimations = new TextureAnim[0];
    public Color spriteColor = Color.white;
    [NonSerialized] int current = -1, frame;
    [NonSerialized] float elapsed;
    [NonSerialized] bool playing, paused, hidden;

    public Color color { get { return spriteColor; } set { spriteColor = value; } }

    public void PlayAnim(int index) { PlayAnim(index, 0); }
    public void PlayAnim(string name) { PlayAnim(IndexOf(name), 0); }
    public void PlayAnim(string name, int frame) { PlayAnim(IndexOf(name), frame); }
    public void PlayAnim(int index, int frame)
    {
        if (index < 0 || index >= textureAnimations.Length) return;
        current = index;
        this.frame = Math.Max(0, Math.Min(frame, textureAnimations[index].frameCount - 1));
        elapsed = this.frame / textureAnimations[index].framesPerSec;
        playing = true;
        paused = false;
    }
    /// <summary>Starts the animation only when it is not the one already playing.</summary>
    public void DoAnim(int index) { if (index != current || !IsAnimating()) PlayAnim(index, 0); }
    public void DoAnim(string name) { DoAnim(IndexOf(name)); }
    public void StopAnim() { playing = false; frame = 0; }
    public void PauseAnim() { paused = true; }
    public bool IsAnimating() { return playing && !paused; }
    public TextureAnim GetAnim(string name) { int i = IndexOf(name); return i < 0 ? null : textureAnimations[i]; }
    public TextureAnim GetCurAnim() { return current < 0 ? null : textureAnimations[current]; }
    public void SetCurFrame(int frame)
    {
        if (current < 0) return;
        this.frame = Math.Max(0, Math.Min(frame, textureAnimations[current].frameCount - 1));
        elapsed = this.frame / textureAnimations[current].framesPerSec;
    }
    public void Hide(bool hide) { hidden = hide; }
    public void SetCamera() { }

    int IndexOf(string name) { return Array.FindIndex(textureAnimations, a => a.name == name); }

    void Update()
    {
        if (!IsAnimating()) return;
        TextureAnim anim = textureAnimations[current];
        elapsed += Time.deltaTime;
        int f = (int)(elapsed * anim.framesPerSec + 1e-4f);
        if (f < anim.frameCount) frame = f;
        else if (anim.loop) frame = f % anim.frameCount;
        else { frame = anim.frameCount - 1; playing = false; }
    }

    public string Describe()
    {
        string anim = current < 0 ? "none" : textureAnimations[current].name + " frame " + frame + "/" + textureAnimations[current].frameCount;
        return "sprite " + anim + (IsAnimating() ? " playing" : "") + (hidden ? " hidden" : "") + " colour " + spriteColor;
    }
}

public class SpriteText : MonoBehaviour, IDrawn, IColored
{
    public string text = "";
    public Color textColor = Color.white;
    public string Text { get { return text; } set { text = value; } }
    public Color color { get { return textColor; } set { textColor = value; } }
    public string Describe() { return "text \"" + text.Replace("\n", "\\n") + "\" colour " + textColor; }
}

public class UIButton : MonoBehaviour, IDrawn
{
    [NonSerialized] int state;
    public void SetState(int state) { this.state = state; }
    public string Describe() { return "button state " + state; }
}

public class UIButton3D : MonoBehaviour
{
    protected virtual void Awake() { }
}

public class UIPanelBase : MonoBehaviour { }

/// <summary>Shows one of its child panels and hides the others.</summary>
public class UIPanelManager : MonoBehaviour
{
    [NonSerialized] UIPanelBase shown;

    UIPanelBase[] Panels()
    {
        return transform.children.Select(t => t.gameObject.GetComponent<UIPanelBase>()).Where(p => p != null).ToArray();
    }

    /// <summary>
    /// BringIn here shows the panel at once, just as BringInImmediate does, with no transition
    /// played as the GUI kit does.
    /// </summary>
    public void BringIn(int index) { BringInImmediate(Panels()[index]); }
    public void BringIn(string name) { BringInImmediate(Panels().First(p => p.name == name)); }
    public void BringInImmediate(UIPanelBase panel)
    {
        foreach (UIPanelBase p in Panels()) p.gameObject.SetActiveRecursively(p == panel);
        shown = panel;
    }
    public void Dismiss()
    {
        if (shown != null) shown.gameObject.SetActiveRecursively(false);
        shown = null;
    }
}

/// <summary>A tab of a UIPanelManager: a click brings in its panel.</summary>
public class UIPanelTab : MonoBehaviour, IDrawn
{
    public UIPanelManager panelManager;
    public UIPanelBase panel;
    [NonSerialized] int state;
    public void SetState(int state) { this.state = state; }
    internal void BringInPanel() { panelManager.BringInImmediate(panel); }
    public string Describe() { return "tab state " + state; }
}

/// <summary>A button with named states; a click moves it to the next state before its scripts hear OnClick.</summary>
public class UIStateToggleBtn : MonoBehaviour, IDrawn
{
    public string[] states = new string[0];
    [NonSerialized] int state, frame;
    [NonSerialized] bool paused;

    public string StateName { get { return states[state]; } }
    public int CurAnimIndex { get { return state; } }
    public void PlayAnim(int anim, int frame) { state = anim; this.frame = frame; paused = false; }
    public void PauseAnim() { paused = true; }
    internal void ToggleState() { state = (state + 1) % states.Length; }
    public string Describe() { return "toggle " + StateName + " frame " + frame + (paused ? "" : " playing"); }
}
