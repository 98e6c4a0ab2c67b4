/*
 * Recognizes gestures drawn with the mouse: while the left button is held, each fixed step samples
 * the cursor and turns every jump longer than 8 pixels into one of 8 direction sectors. On
 * release, that sector sequence is compared with every pattern added through AddGesture. Events
 * reach OnGestureEvent in the order START_CAPTURE, then CAPTURING on each fixed step, then
 * STOP_CAPTURE, then one of GESTURE_MATCH, GESTURE_TAP or GESTURE_NO_MATCH. Patterns live in
 * _gestures, which _Init creates in Awake, so AddGesture must not be called before Awake. Sector
 * indices come from a lookup table built once by _BuildAnglesMap.
 */
using UnityEngine;
using System.Collections.Generic;

public class MouseGesture : MonoBehaviour 
{
    //###################################################################################################
    //  ENUMS
    //###################################################################################################
    public delegate void CallbackGestureEvent(GestureEvent gestureEvent);

    //###################################################################################################
    //  CONSTANTS
    //###################################################################################################
    public const uint DEFAULT_NB_SECTORS = 8;
    public const uint DEFAULT_PRECISION = 8;
    /// <summary>
    /// Highest alignment cost from _CostLevel that _MatchGesture still accepts as a match.
    /// </summary>
    public const uint DEFAULT_FIABILITY = 30;

    //###################################################################################################
    //  PUBLIC ATTRIBUTES
    //###################################################################################################
    public CallbackGestureEvent OnGestureEvent {get;set;}

    //###################################################################################################
    //  PRIVATE ATTRIBUTES
    //###################################################################################################
    private double _sectorRad;
    /// <summary>
    /// Lookup from hundredths of a turn (after the half-sector shift) to a sector index 0..7,
    /// filled by _BuildAnglesMap.
    /// </summary>
    private List<double> _anglesMap;
    private List<GestureInfo> _gestures;
    private bool _canCapture;
	/// <summary>
	/// Sector indices of the current stroke in drawing order, stored as doubles; reset by
	/// _StartCapture.
	/// </summary>
	private List<double> _moves;
    /// <summary>
    /// Last sampled point that produced a move, with y negated like every captured point.
    /// </summary>
    private Vector3 _lastPoint;
    private List<Vector3> _points;


    //###################################################################################################
    //  MONOBEHAVIOUR
    //###################################################################################################
    private void Awake()
    {
        _Init();
    }

    //=======================================
    private void Update() 
    {
        //START CAPTURE
        if (Input.GetMouseButtonDown(0))
        {
            // A press always restarts capture, discarding any stroke in progress.
            _StartCapture();
        }
        else if( _canCapture && Input.GetMouseButtonUp(0) )
        {
            _StopCapture();
        }
    }

    //=======================================
    private void FixedUpdate() 
    {           
        if( _canCapture ) 
        {
            _CaptureHandler();
        }
    }

    //###################################################################################################
    //  PUBLIC METHODS
    //###################################################################################################
    //=======================================
    public void AddGesture(string datas, string gesture)
    {
        // Each character becomes one entry: "." becomes -1 and a digit becomes its sector, so
        // "024" gives [0, 2, 4]. Any other character makes Convert.ToInt16 throw. The pattern must
        // not be empty, since _CostLevel reads its first entry.
        List<int> move = new List<int>();
        char[] directions = gesture.ToCharArray();
        for( int i = 0; i < directions.Length; i++)
        {
            if (directions[i].ToString() == ".")
            {
                move.Add(-1);
            }
            else
            {
                move.Add(System.Convert.ToInt16(directions[i].ToString()));
            }
        }

        // datas is carried back unchanged in the GESTURE_MATCH event.
        _gestures.Add(new GestureInfo(datas, move));
    }


    //###################################################################################################
    //  PRIVATE METHODS
    //###################################################################################################
    //=======================================
    private void _Init()
    {
        _BuildAnglesMap();
        _gestures = new List<GestureInfo>();
    }

    //=======================================
    private void _Dispatch(GestureEvent gestureEvent)
    {
        if( OnGestureEvent != null )
        {
            OnGestureEvent(gestureEvent);
        }
    }

    //=======================================
    private void _BuildAnglesMap()
    {
        // Eight sectors of 45 degrees each, pi/4 radians.
        _sectorRad = 2 * System.Math.PI / DEFAULT_NB_SECTORS;
        _anglesMap = new List<double>();

        double precisionStep = 2.0 * System.Math.PI / 100;
        double maxAngle = 2.0 * System.Math.PI - _sectorRad / 2.0;
        // Entry k stands for a shifted angle of k/100 of a turn and holds floor(k*8/100): k=12
        // gives 0, k=13 gives 1, and k=99 gives 7.
        for (var currentAngle = -(_sectorRad / 2.0); currentAngle <= maxAngle; currentAngle += precisionStep)
        {
            _anglesMap.Add(System.Math.Floor((currentAngle + (_sectorRad / 2.0)) / _sectorRad));
        }
    }
    

    //=======================================
    private void _CaptureHandler()
    {
        Vector3 mousePosition = Input.mousePosition;
        int posX = (int) mousePosition.x;
        // y is negated so that a positive dy means the cursor moved down the screen, which makes
        // sector 2 point down.
        int posY = (int) -mousePosition.y;
        
        int dx = (int) (posX - _lastPoint.x);
        int dy = (int) (posY - _lastPoint.y);
        Vector3 currentPoint = new Vector3(posX, posY);

        // Comparing squared distances avoids a square root; the threshold of 8*8=64 means only
        // jumps longer than 8 pixels count.
        double lastPointDistSquared = (dx * dx) + (dy * dy);
        double minMoveDistanceRequiredSq = 8.0 * 8.0;
        
        // Shorter jumps leave _lastPoint where it is, so a slow drag accumulates until it passes
        // the threshold.
        if (lastPointDistSquared > minMoveDistanceRequiredSq)
        {
            _points.Add(currentPoint);
            _addMove(dx, dy);
            _lastPoint.x = posX;
            _lastPoint.y = posY;
        }


        // Fired on every fixed step of a capture, whether or not a move was recorded.
        _Dispatch(new GestureEvent(GestureEvent.CAPTURING));
    }

    //=======================================
    private void _addMove(int dx, int dy)
    {
        // Adding half a sector centres each sector on its direction; negative results are wrapped
        // into [0, 2pi).
        double angle = System.Math.Atan2(dy, dx) + (_sectorRad / 2.0);
        if (angle < 0.0) angle += 2.0 * System.Math.PI;
        // Example: dx=0, dy=10 gives atan2 pi/2, shifted to 5pi/8, which is 0.3125 of a turn, so
        // index 31 and map value floor(2.48)=2 (down). dx=10, dy=0 gives index 6 and sector 0
        // (right).
        int angleFlooredIndex = (int) System.Math.Floor((angle / (2.0 * System.Math.PI)) * 100);
        _moves.Add(_anglesMap[angleFlooredIndex]);
    }

    //=======================================
    private void _StartCapture()
    {
        _moves = new List<double>();
        _points = new List<Vector3>();
        
        _Dispatch(new GestureEvent(GestureEvent.START_CAPTURE));

        Vector3 mousePosition = Input.mousePosition;
        _lastPoint = new Vector3(mousePosition.x, -mousePosition.y);
        _canCapture = true;
    }

    //=======================================
    private void _StopCapture()
    {
        // Cleared before the events are sent, so no later FixedUpdate appends moves to this
        // stroke.
        _canCapture = false;

        _Dispatch(new GestureEvent(GestureEvent.STOP_CAPTURE));
        _MatchGesture();
    }

    //=======================================
    private void _MatchGesture()
    {
        // Any cost above DEFAULT_FIABILITY is rejected anyway, so this start value only needs to
        // exceed it.
        int minCost = 1000000;
        int nbGestures = _gestures.Count;
        int cost = 0;

        List<int> gest = null;
        GestureInfo bestGesture = null;

        for (var gestNo = 0; gestNo < nbGestures; gestNo++)
        {
            gest = _gestures[gestNo].Moves;
            cost = _CostLevel(gest, _moves);
            

            // Strict less-than keeps the earliest registered pattern when costs tie.
            if(cost <= DEFAULT_FIABILITY && cost < minCost)
            {
                minCost = cost;
                bestGesture = _gestures[gestNo];
            }
            
        }

        // If nothing matched, cost and gest still hold the last pattern in the list. A tap is then
        // reported only when that pattern scored 100000 and has one entry, as with a "." pattern
        // while moves were recorded. A "." pattern with no moves costs 0 and is reported as a
        // normal match. With no patterns, cost stays 0, so gest is never read while null.
        if (bestGesture != null)
        {
            _Dispatch(new GestureEvent(GestureEvent.GESTURE_MATCH, bestGesture.Datas, minCost));
        }
        else if ((cost == 100000) && (gest.Count == 1))
        {
            _Dispatch(new GestureEvent(GestureEvent.GESTURE_TAP));     
        }
        else
        {
            if (gest != null)
            {
                Debug.Log("GESTURE_NO_MATCH -> nbGestures: " + nbGestures + " - cost: " + cost + " - gest.Count: " + gest.Count);
            }
            else
            {
                Debug.Log("GESTURE_NO_MATCH -> nbGestures: " + nbGestures + " - cost: " + cost);
            }
            
            _Dispatch(new GestureEvent(GestureEvent.GESTURE_NO_MATCH));   
        }
    }

    //=======================================
    //  LEVENSHTEIN DISTANCE ALGO - To measure the "distance" between to words
    //=======================================
    private int _DifAngle(double a, double b)
    {
        // Sector distance around the circle, in the range 0..4: 3 vs 1 gives 2, while 7 vs 0 gives
        // 7, which wraps to 8-7=1.
        int dAngle = (int)System.Math.Abs(a - b);
	    if (dAngle > 4) dAngle = (int)(DEFAULT_NB_SECTORS - dAngle);
        return dAngle;
    }
    
    //=======================================
    private List<List<int>> _Fill2DTable(int w, int h, int f)
    {
           // Returns w rows of h entries, all set to f, indexed as table[i][j].
           List<List<int>> table = new List<List<int>>();
           for (int i = 0; i < w; i ++)
           {
               table.Add(new List<int>());
               for (int j = 0; j < h; j ++)
               {
                   table[i].Add(f);
               }
           }
           return table;
    }

    //=======================================
    private int _CostLevel(List<int> a, List<double> b)
    {
        // check if gesture is a tap
        if(a[0] == -1)
        {
            // A pattern starting with -1 is a tap: it costs 0 only when no move was recorded,
            // otherwise 100000, far above DEFAULT_FIABILITY.
            return (b.Count == 0) ? 0 : 100000;
        }

        int lenA = a.Count;
        int lenB = b.Count;

        // Rows follow pattern steps and columns follow recorded moves; row 0 and column 0 stand
        // for the empty prefix.
        List<List<int>> difAngleTable = _Fill2DTable(lenA + 1, lenB + 1, 0);
        List<List<int>> levTable = _Fill2DTable(lenA + 1, lenB + 1, 0);

        for (int i = 1; i <= lenA; i++)
        {
            for (int j = 1; j <= lenB; j++)
            {
                difAngleTable[i][j] = _DifAngle(a[i - 1], b[j - 1]);
            }
        }
        // The 100000 borders force every alignment to start at cell [0][0], pairing the first step
        // with the first move.
        for (int j = 1; j <= lenB; j++)
        {
            levTable[0][j] = 100000;
        }
        for (int i = 1; i <= lenA; i++)
        {
            levTable[i][0] = 100000;
        }
        levTable[0][0] = 0;

        int cost = 0;
        // Example: pattern [0,2] and moves [0,0,2] give row 1 = 0,0,2 and row 2 = 2,2,0, ending at
        // cost 0, so repeated sectors in a stroke cost nothing.
        for (int i = 1; i <= lenA; i++)
        {
            for (int j = 1; j <= lenB; j++)
            {
                // Each cell adds its angle difference to the cheapest of its three neighbours. One
                // pattern step may therefore absorb several moves and one move may cover several
                // steps. The result is the smallest summed difference over such an alignment.
                cost = difAngleTable[i][j];
                int top = levTable[i - 1][j] + cost;
                int left = levTable[i][j - 1] + cost;
                int diag = levTable[i - 1][j - 1] + cost;
                levTable[i][j] = System.Math.Min(top, System.Math.Min(left, diag));
            }
        }
        
	    // With no recorded move this reads column 0, which is the 100000 border for any
	    // non-empty pattern.
	    return levTable[lenA][lenB];
    }
}
