/*
 * Holds a set of labelled 2D points and a nearest-point classification built from them, apart from
 * scene objects. Adding a point replaces any point at the same coordinates and rebuilds the
 * classification. Removing a point clears everything and re-adds the rest with the stored bounds,
 * so the classifier is rebuilt from listOfPoints. The bounds feed the classifier's normalizer for
 * x and y.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Function;

public class Grid 
{
	
	private NearPointClassifier classifier;
	private NearPointClassification classification;
	/// <summary>
	/// Packed as (min x, max x, min y, max y) so GetBoundaryValues can hand them back.
	/// </summary>
	private UnityEngine.Vector4 BoundaryValue;
	private List<Grid_Point> listOfPoints;
	
	public Grid()
	{
		Clear();
		classification= classifier.createClassification() as NearPointClassification;
	}
	
	public Grid(List<Grid_Point> gridPointList)
	{
		Clear();
		
		AddGridPoint(gridPointList.ToArray());
		classification= classifier.createClassification() as NearPointClassification;
	}
	
	public void AddGridPoint(Grid_Point newPoint)
	{
		for(int i = 0; i < listOfPoints.Count; i++)
		{
			Grid_Point point = listOfPoints[i];
			// Only coordinates are compared, so a point at the same spot with a different action
			// replaces the old one.
			if(Generic.CompareIEnumerable(newPoint.Coordinate, point.Coordinate))
			{
				RemovePoint(point);
			}
		}
		classifier.addDataPoint(newPoint.Coordinate, newPoint.Action);
		listOfPoints.Add(newPoint);
		
		classification= classifier.createClassification() as NearPointClassification;
	}
	
	public void AddGridPoint(Grid_Point[] newPoints)
	{
		foreach(Grid_Point point in newPoints)
		{
			AddGridPoint(point);	
		}
	}
	
	public int ClassifyPoint(IEnumerable<float> input)
	{
		if(classification == null)
			return -1;
		
		
		int x = classification.classify(input);
		return x;
	}
	
	public bool SetBoundaryValues(float min_X, float max_X, float min_Y, float max_Y)
	{
		if(classifier == null)
			return false;
			
		NormalizerVector v = new NormalizerVector();
                
		v.addDataPoint(0, max_X);
		// Each dimension's range is set by its max and min: dimension 0 is x and 1 is y.
		v.addDataPoint(0, min_X);
		v.addDataPoint(1, max_Y);
		v.addDataPoint(1, min_Y);
		classifier.NormalizerOverride = v;
		BoundaryValue = new UnityEngine.Vector4(min_X, max_X, min_Y, max_Y);
		
		return true;
	}
	
	public void GetBoundaryValues(out float min_X, out float max_X, out float min_Y, out float max_Y)
	{
		min_X = BoundaryValue.x;
		max_X = BoundaryValue.y;
		min_Y = BoundaryValue.z;
		max_Y = BoundaryValue.w;
	}
	
	public void RemovePoint(Grid_Point point)
	{
		for(int i = 0; i < listOfPoints.Count; i++)
		{
			if(listOfPoints[i] == point)
				listOfPoints.Remove(listOfPoints[i]);
		}
		Grid_Point[] points = listOfPoints.ToArray();
		// Clear empties listOfPoints and resets the bounds, so both are taken first.
		UnityEngine.Vector4 bounds = BoundaryValue;
		Clear();
		SetBoundaryValues(bounds.x, bounds.y, bounds.z, bounds.w);
		AddGridPoint(points);
		classification = classifier.createClassification() as NearPointClassification;
	}
	
	public void Clear()
	{
		if(listOfPoints == null)
			listOfPoints = new List<Grid_Point>();
		
		
		classifier = new NearPointClassifier();
		// A fresh classifier starts with the unit square, 0 to 1 on both axes.
		SetBoundaryValues(0,1,0,1);
		classification = new NearPointClassification();
		
		listOfPoints.Clear();
	}
	
	public List<Grid_Point> GetListOfGridPoints()
	{
		// This is the live list; changing it directly does not update the classifier.
		return listOfPoints;
	}
}
