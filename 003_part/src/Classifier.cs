/*
 * Keeps a nearest-point classification of every DataPoint in the scene and paints its decision
 * regions into a texture. DataPoints call OnDataChanged when moved or rotated, which only raises a
 * flag. The next Update rebuilds the classifier from all DataPoint positions and actions,
 * normalises x and y to this object's collider bounds, and redraws. approximateClass lets other
 * code classify a position and returns -1 until the first rebuild.
 */
using UnityEngine;
using Function;
using System.Collections;

public class Classifier : MonoBehaviour
{
	private NearPointClassifier nearPointClassifier = new NearPointClassifier();
	private NearPointClassification nearPointClassification;
	public Texture2D VisualizationTarget;
    
    /// <summary>
    /// Set by OnDataChanged, so many changes in one frame lead to a single rebuild.
    /// </summary>
    protected bool dataHasChanged = false;
    
    void Update()
    {
        if(this.dataHasChanged)
        {
            nearPointClassifier = (NearPointClassifier)nearPointClassifier.createSimilar();
            foreach(DataPoint point in Object.FindObjectsOfType(typeof(DataPoint)))
            {
                nearPointClassifier.addDataPoint(point.gameState, point.action);
            }
            
            NormalizerVector normalizer = new NormalizerVector();
                
            // Dimension 0 is x and 1 is y, matching the order DataPoint.gameState yields; the
            // collider's min and max bound each range.
            normalizer.addDataPoint(0, collider.bounds.max.x);
            normalizer.addDataPoint(0, collider.bounds.min.x);
            normalizer.addDataPoint( 1, collider.bounds.max.y);
            normalizer.addDataPoint( 1, collider.bounds.min.y);
            nearPointClassifier.NormalizerOverride = normalizer;

            nearPointClassification = nearPointClassifier.createClassification() as NearPointClassification;
            this.dataHasChanged = false;
            Debug.Log("Redraw requested");
            RedrawVisualization();
        }
    }
    
    public static void OnDataChanged()
    {
        // Finds the first Classifier in the scene; with none, the change is ignored.
        Classifier classifier = (Classifier) Object.FindObjectOfType(typeof(Classifier));
        
        if(null != classifier)
        {
            classifier.dataHasChanged = true;
        }
    }
    
    public int approximateClass( System.Collections.Generic.IEnumerable<float> input )
    {
		if(nearPointClassification == null)
			return -1;
		
        int x = nearPointClassification.classify(input);
        return x;
    }
    
    void RedrawVisualization()
    {
        if(nearPointClassification == null)
            return;
                 
        if(null == VisualizationTarget)
            return;
        
            
        Bounds b = this.gameObject.collider.bounds;

        Vector3 worldPosition = new Vector3();
        
        worldPosition.x = b.min.x;
        worldPosition.y = b.min.y;

        Vector3 pixelSize = new Vector3();
        // Each pixel spans an equal slice of the bounds: bounds x from -5 to 5 on a 100-pixel-wide
        // texture give 0.1 per pixel, so column 50 samples x = 0.
        pixelSize.x = b.size.x / VisualizationTarget.width;
        pixelSize.y = b.size.y / VisualizationTarget.height;
        
        float[] theInput = new float[2];
        
        for(int x = 0; x < VisualizationTarget.width; x++)
        {
            for(int y = 0; y < VisualizationTarget.height; y++)
            {
                theInput[0] = x * pixelSize.x + worldPosition.x;
                theInput[1] = y * pixelSize.y + worldPosition.y;
    
                if(x != 0 && y == 0)
                {
                }
                int value = nearPointClassification.classify(theInput);
                VisualizationTarget.SetPixel(x, y, getColorForIndex(value));
            }
        }
        
        // SetPixel only changes the CPU copy; Apply uploads the pixels so the texture shows them.
        VisualizationTarget.Apply();
    }
    
    public static Color getColorForIndex(int index)
    {
        // Indexes follow DataPoint's action constants: UP red, DOWN blue, LEFT yellow, RIGHT
        // white; -1 and any unknown index are gray.
        switch(index)
        {
            case 0:
                return Color.red;
            case 1:
                return Color.blue;
            case 2:
                return Color.yellow;
            case 3:
                return Color.white;
            case 4:
                return Color.black;
            default:
                return Color.gray;
        }
    }
}
