/*
 * A labelled 2D point: Coordinate yields x then y for the classifiers, Action is fixed at
 * construction while Set can move the point, and equality needs matching coordinates and action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Grid_Point : IComparable
{
	private float x;
	private float y;
	private int action;
	
	public Grid_Point(float x, float y, int action)
	{
		this.x = x;
		this.y = y;
		this.action = action;
	}
	
	public IEnumerable<float> Coordinate
    {
        get
        {
			yield return x;
            yield return y;
        }
    }
	
	public int Action
	{
		get
		{
			return action;	
		}
	}
	
	public int CompareTo(object obj) 
	{
		// CompareTo only tests equality: it gives 0 on a full match and -1 otherwise, and throws
		// ArgumentException for anything that is not a Grid_Point, including null.
		if(!(obj is Grid_Point))
		{
			throw new ArgumentException("Invalid object : Grid_Point object required");
		}
		
		if(Generic.CompareIEnumerable(Coordinate, ((Grid_Point)obj).Coordinate) && this.Action == ((Grid_Point)obj).Action)
		{
			return 0;	
		}
		
		else
			return -1;
			
    }
	
	public override bool Equals(object obj)
	{
		if(!(obj is Grid_Point))
			return false;
			
		return this.CompareTo(obj) == 0;
	}
	
	public void Set(float x, float y)
	{
		this.x = x;
		this.y = y;	
	}
	
	public override int GetHashCode()
	{
		return 0;
	}
	
	public static bool operator == (Grid_Point g1, Grid_Point g2)
	{
		// Either side null gives false, even when both are null.
		if(g1 is Grid_Point && g2 is Grid_Point)
			return g1.Equals(g2);
		
		return false;
	}
		
	public static bool operator != (Grid_Point g1, Grid_Point g2)
	{
		return !(g1 == g2);
	}
}
