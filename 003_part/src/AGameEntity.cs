/*
 * Base behaviour for game objects: it carries a pause flag that OnPause and OnPlay toggle and a
 * serializable current/maximum Energy pair, and on its first Update it re-fits and shows every
 * PackedSprite beneath it.
 */
using UnityEngine;
using System;

public abstract class AGameEntity : MonoBehaviour
{
    [Serializable]
    public class Energy
    {
        public float current;
        public float maximum;
    }
    
    public bool isPaused = false;

    public virtual void OnPause()
    {
        isPaused = true;      
    }

    public virtual void OnPlay()
    {
        isPaused = false;
    }
    bool ranOnce=false;
    public virtual void ProcessDeathSequence()
    {
        // Unity defers Destroy until the frame ends, so the fade and the ten-second object removal
        // below still run after this component is removed.
        Destroy(this);
        iTween.FadeTo(this.gameObject,0,2);
        Destroy(this.gameObject, 10);
    }
	
	public virtual void Update()
	{
		if(!ranOnce)
		{
			ranOnce = true;
			ResizeToZoom();
			UnhideSprites();
		}
	}
	public void ResizeToZoom()
	{
		float oldSize = Camera.main.orthographicSize;
		Camera.main.orthographicSize = 10f;
        PackedSprite[] sprites = this.GetComponentsInChildren<PackedSprite>();

        foreach (PackedSprite sprite in sprites)
        {
            sprite.SetCamera();
        }

        Camera.main.orthographicSize = oldSize;
    }

    public void UnhideSprites()
    {
        PackedSprite[] sprites = this.GetComponentsInChildren<PackedSprite>();

        foreach (PackedSprite sprite in sprites)
        {
            sprite.Hide(false);
        }
    }
}
