/*
 * Scrolls three layers of pooled prototype copies leftward across the screen at
 * Parameters.MainSpeed, and refills each layer with randomly chosen copies as it runs out. Start
 * makes OneObjectCount disabled copies of every prototype in each layer. It scales each layer so
 * that its first prototype's height is a set fraction of the screen height, and fixes each copy's
 * y and z. Update moves every enabled copy and disables copies that leave the screen; once the
 * right edge of a layer's last placed copy has scrolled onto the screen, it calls that layer's
 * Generate method. The pickers hand their choice to the generators through the shared TempI and
 * TempJ fields, so each pick must be read before the next one is made. Start needs a
 * CameraController on the main camera and an object tagged ParametersProvider.
 */
using UnityEngine;

public class BuildingsParallax : MonoBehaviour
{
    public GameObject[]             Prototypes;
    /// <summary>
    /// Pools are indexed [prototype, copy], and a layer's scripts, positions and objects arrays
    /// share the same indices.
    /// </summary>
    private ObjectsMainScript[,]    MainScriptsOfBobjects;
    /// <summary>
    /// World x of the right edge of the last copy placed in the main layer. It scrolls with the
    /// copies, and refilling starts once it is no longer past the right screen edge.
    /// </summary>
    private float                   MainMaxLastPosition;
    private float[]                 MainPrototypesWidth;
    private GameObject[,]           MainObjectsPool;
    /// <summary>
    /// Each copy's x is moved here every frame and pushed to the copy through SetPosition, while y
    /// and z stay as Start set them.
    /// </summary>
    private Vector3[,]              MainPositions;
    public GameObject[]             SecondPrototypes;
    private ObjectsMainScript[,]    SecondScriptsOfBobjects;
    private float                   SecondMaxLastPosition;
    private float[]                 SecondPrototypesWidth;
    private GameObject[,]           SecondObjectsPool;
    private Vector3[,]              SecondPositions;
    public GameObject[]             ThirdPrototypes;
    private ObjectsMainScript[,]    ThirdScriptsOfBobjects;
    private float                   ThirdMaxLastPosition;
    private float[]                 ThirdPrototypesWidth;
    private GameObject[,]           ThirdObjectsPool;
    private Vector3[,]              ThirdPositions;
    public float                    MainZOrder;

    public int                      MainOneObjectCount         = 2;
    public float                    MainSpriteRelationScaleY   = 0.465f;
    public float                    MainScreenRelationPositionY= 1f;
    public float                    MainInterval               = 2f;

    public int                      SecondOneObjectCount       = 2;
    public float                    SecondSpriteRelationScaleY = 0.465f;
    public float                    SecondScreenRelationPositionY= 1f;
    public float                    SecondInterval             = 2f;

    public int                      ThirdOneObjectCount        = 2;
    public float                    ThirdSpriteRelationScaleY  = 0.465f;
    public float                    ThirdScreenRelationPositionY= 1f;
    public float                    ThirdInterval              = 2f;

    private Camera                  ActiveCamera;

    /// <summary>
    /// Prototype index of the latest pick, written by GetRandomObject or GetSecondRandomObject and
    /// read straight after by the Generate method that called it.
    /// </summary>
    private int                     TempI;
    /// <summary>
    /// Copy slot of the latest pick, paired with TempI.
    /// </summary>
    private int                     TempJ;
    private float                   ScreenWidth;

    /// <summary>
    /// Number of main-layer placements before GetRandomObject forces index 7; it is re-rolled to 5
    /// or 6 each time the forced pick fires.
    /// </summary>
    private int                     NeedTurn = 5;
    /// <summary>
    /// Main-layer placements since the last forced pick; GenerateObjects increments it after each
    /// placement.
    /// </summary>
    private int                     TurnCount;

    private ParametersProviderScript Parameters;

	void Start ()
    {
        ActiveCamera = Camera.main;
        CameraController ActiveController = (CameraController)ActiveCamera.GetComponent(typeof(CameraController));
        float ScreenHeight = ActiveController.GetHeight();
        ScreenWidth = ActiveController.GetWidth();

        MainPrototypesWidth = new float[Prototypes.Length];

        // GetSize is read from the prototypes only after Init has run on each of them.
        for(int i = 0; i < Prototypes.Length; ++i)
            ((ObjectsMainScript)Prototypes[i].GetComponent(typeof(ObjectsMainScript))).Init();

        float FirstObjectSizeY = ((ObjectsMainScript)Prototypes[0].GetComponent(typeof(ObjectsMainScript))).GetSize().y;//height

        // k scales the whole layer so that the first prototype's height becomes
        // MainSpriteRelationScaleY of the screen height. For example, sprite height 2, screen
        // height 10 and ratio 0.465 give k = 2.325 and a scaled height of 4.65. Every other
        // prototype gets the same k, so only the first one's height is matched.
        float k = MainSpriteRelationScaleY * ScreenHeight / FirstObjectSizeY;
        FirstObjectSizeY *= k;

        MainObjectsPool             = new GameObject[Prototypes.Length, MainOneObjectCount];
        MainPositions               = new Vector3[Prototypes.Length, MainOneObjectCount];
        MainScriptsOfBobjects       = new ObjectsMainScript[Prototypes.Length, MainOneObjectCount];

        for(int i = 0; i < Prototypes.Length; ++i)
        {
            // Stored widths are already scaled, matching the size the copies get from SetScale(k).
            MainPrototypesWidth[i] = (((ObjectsMainScript)Prototypes[i].GetComponent(typeof(ObjectsMainScript))).GetSize().x)*k;

            for (int j = 0; j < MainOneObjectCount; ++j)
            {
                MainObjectsPool[i,j]              = (GameObject)Instantiate(Prototypes[i], transform.position, transform.rotation);
                MainScriptsOfBobjects[i,j]        = (ObjectsMainScript)MainObjectsPool[i,j].GetComponent(typeof(ObjectsMainScript));
                MainScriptsOfBobjects[i,j].SetScale(k);

                MainPositions[i,j].z              = MainZOrder;
                // Centre y comes from the spare height. With screen height 10 and scaled height
                // 4.65, a ratio of 1 gives 5.35 * 0.5 = 2.675, and adding half of 4.65 reaches 5,
                // half the screen height; a ratio of 0.5 gives 0.
                MainPositions[i,j].y              = Mathf.Abs(FirstObjectSizeY - ScreenHeight)*(MainScreenRelationPositionY - 0.5f);

                // Copies start disabled, and only the pickers enable them.
                MainScriptsOfBobjects[i,j].Disable();
            }
        }
        // Starting at the left screen edge makes the first Update fill the whole visible width.
        MainMaxLastPosition     = -ScreenWidth/2;

        SecondPrototypesWidth = new float[SecondPrototypes.Length];

        for(int i = 0; i < SecondPrototypes.Length; ++i)
            ((ObjectsMainScript)SecondPrototypes[i].GetComponent(typeof(ObjectsMainScript))).Init();

        FirstObjectSizeY = ((ObjectsMainScript)SecondPrototypes[0].GetComponent(typeof(ObjectsMainScript))).GetSize().y;//height

        k = SecondSpriteRelationScaleY * ScreenHeight / FirstObjectSizeY;
        FirstObjectSizeY *= k;

        SecondObjectsPool           = new GameObject[SecondPrototypes.Length, SecondOneObjectCount];
        SecondPositions             = new Vector3[SecondPrototypes.Length, SecondOneObjectCount];
        SecondScriptsOfBobjects     = new ObjectsMainScript[SecondPrototypes.Length, SecondOneObjectCount];

        for(int i = 0; i < SecondPrototypes.Length; ++i)
        {
            SecondPrototypesWidth[i] = (((ObjectsMainScript)SecondPrototypes[i].GetComponent(typeof(ObjectsMainScript))).GetSize().x)*k;

            for (int j = 0; j < SecondOneObjectCount; ++j)
            {
                SecondObjectsPool[i,j]              = (GameObject)Instantiate( SecondPrototypes[i], transform.position, transform.rotation );
                SecondScriptsOfBobjects[i,j]        = (ObjectsMainScript)SecondObjectsPool[i,j].GetComponent(typeof(ObjectsMainScript));
                SecondScriptsOfBobjects[i,j].SetScale(k);

                // The second layer sits one z unit below MainZOrder and the third two units below.
                SecondPositions[i,j].z              = MainZOrder - 1;
                SecondPositions[i,j].y              = Mathf.Abs(FirstObjectSizeY - ScreenHeight)*(SecondScreenRelationPositionY - 0.5f);

                SecondScriptsOfBobjects[i,j].Disable();
            }
        }
        SecondMaxLastPosition   = -ScreenWidth/2;

        ThirdPrototypesWidth = new float[ThirdPrototypes.Length];

        for(int i = 0; i < ThirdPrototypes.Length; ++i)
            ((ObjectsMainScript)ThirdPrototypes[i].GetComponent(typeof(ObjectsMainScript))).Init();

        FirstObjectSizeY = ((ObjectsMainScript)ThirdPrototypes[0].GetComponent(typeof(ObjectsMainScript))).GetSize().y;//height

        k = ThirdSpriteRelationScaleY * ScreenHeight / FirstObjectSizeY;
        FirstObjectSizeY *= k;

        ThirdObjectsPool           = new GameObject[ThirdPrototypes.Length, ThirdOneObjectCount];
        ThirdPositions             = new Vector3[ThirdPrototypes.Length, ThirdOneObjectCount];
        ThirdScriptsOfBobjects     = new ObjectsMainScript[ThirdPrototypes.Length, ThirdOneObjectCount];

        for(int i = 0; i < ThirdPrototypes.Length; ++i)
        {
            ThirdPrototypesWidth[i] = (((ObjectsMainScript)ThirdPrototypes[i].GetComponent(typeof(ObjectsMainScript))).GetSize().x)*k;

            for (int j = 0; j < ThirdOneObjectCount; ++j)
            {
                ThirdObjectsPool[i,j]              = (GameObject)Instantiate( ThirdPrototypes[i], transform.position, transform.rotation );
                ThirdScriptsOfBobjects[i,j]        = (ObjectsMainScript)ThirdObjectsPool[i,j].GetComponent(typeof(ObjectsMainScript));
                ThirdScriptsOfBobjects[i,j].SetScale(k);

                ThirdPositions[i,j].z              = MainZOrder - 2;
                ThirdPositions[i,j].y              = Mathf.Abs(FirstObjectSizeY - ScreenHeight)*(ThirdScreenRelationPositionY - 0.5f);

                ThirdScriptsOfBobjects[i,j].Disable();
            }
        }
        ThirdMaxLastPosition    = -ScreenWidth/2;

        // Looked up last; Update reads MainSpeed from it and GetSecondRandomObject reads
        // PoliceActivate.
        Parameters = ((ParametersProviderScript)GameObject.FindGameObjectWithTag("ParametersProvider").GetComponent(typeof(ParametersProviderScript)));
	}
    void Update()
    {
        // Distance every layer scrolls this frame, with MainSpeed in world units per second.
        float Speed = (Time.deltaTime * Parameters.MainSpeed);

        // The last right edge moves with the copies, so the refill check compares it with the
        // right screen edge in this frame's coordinates.
        MainMaxLastPosition -= Speed;
        if(MainMaxLastPosition <= ScreenWidth/2)
            GenerateObjects();

        for(int i = 0; i < Prototypes.Length; ++i)
        {
            for (int j = 0; j < MainOneObjectCount; ++j)
            {
                if(MainScriptsOfBobjects[i,j].IsEnabled())
                {
                    MainPositions[i,j].x -= Speed;
                    MainScriptsOfBobjects[i,j].SetPosition(MainPositions[i,j]);
                }

                // A copy is disabled once its right edge (x plus half its scaled width) passes the
                // left screen edge. The check also runs for disabled copies, so Disable is called
                // again every frame while they stay off-screen.
                if(MainObjectsPool[i,j].transform.position.x + MainPrototypesWidth[i]/2 < -ScreenWidth/2)
                    MainScriptsOfBobjects[i,j].Disable();
            }
        }

        SecondMaxLastPosition -= Speed;
        if(SecondMaxLastPosition <= ScreenWidth/2)
            GenerateSecondObjects();

        for(int i = 0; i < SecondPrototypes.Length; ++i)
        {
            for (int j = 0; j < SecondOneObjectCount; ++j)
            {
                if(SecondScriptsOfBobjects[i,j].IsEnabled())
                {
                    SecondPositions[i,j].x -= Speed;
                    SecondScriptsOfBobjects[i,j].SetPosition(SecondPositions[i,j]);
                }

                if(SecondObjectsPool[i,j].transform.position.x + SecondPrototypesWidth[i]/2 < -ScreenWidth/2)
                    SecondScriptsOfBobjects[i,j].Disable();
            }
        }

        ThirdMaxLastPosition -= Speed;
        if(ThirdMaxLastPosition <= ScreenWidth/2)
            GenerateThirdObjects();

        for(int i = 0; i < ThirdPrototypes.Length; ++i)
        {
            for (int j = 0; j < ThirdOneObjectCount; ++j)
            {
                if(ThirdScriptsOfBobjects[i,j].IsEnabled())
                {
                    // Third-layer copies move at Speed * (1 + AddedSpeed); for example, Speed 0.1
                    // and AddedSpeed 0.5 move 0.15 this frame.
                    float Relation = Speed + (Speed * ThirdScriptsOfBobjects[i,j].AddedSpeed);
                    ThirdPositions[i,j].x -= Relation;
                    ThirdScriptsOfBobjects[i,j].SetPosition(ThirdPositions[i,j]);
                }

                // Copies flagged IsRightDirection are dropped when their left edge passes the
                // right screen edge; all others are dropped when their right edge passes the left
                // screen edge.
                if(ThirdScriptsOfBobjects[i,j].IsRightDirection)
                {
                    if(ThirdObjectsPool[i,j].transform.position.x - ThirdPrototypesWidth[i]/2 > ScreenWidth/2)
                        ThirdScriptsOfBobjects[i,j].Disable();
                }
                else
                    if(ThirdObjectsPool[i,j].transform.position.x + ThirdPrototypesWidth[i]/2 < -ScreenWidth/2)
                        ThirdScriptsOfBobjects[i,j].Disable();
            }
        }
    }
    /// <summary>
    /// Picks a main-layer prototype and enables its first disabled copy, leaving the choice in
    /// TempI and TempJ. The loop exits only by return: on success, or after 1001 failed attempts.
    /// </summary>
    void GetRandomObject()
    {
        bool Found = false;
        int Count = 0;
        do
        {
             // While either back layer's last right edge lies between the right screen edge and
             // 1.5 screen widths, TurnCount is zeroed, so the forced pick cannot fire in that
             // window.
             if((SecondMaxLastPosition >= ScreenWidth/2)&&(SecondMaxLastPosition < ScreenWidth*1.5f))
                TurnCount = 0;
            if((ThirdMaxLastPosition >= ScreenWidth/2)&&(ThirdMaxLastPosition < ScreenWidth*1.5f))
                TurnCount = 0;

            // The int overload of Random.Range excludes its upper bound, so the random branch
            // draws 0 to Prototypes.Length - 2.
            if(TurnCount != NeedTurn)
                TempI = Random.Range(0,Prototypes.Length - 1);
            else
            {
                // After NeedTurn placements (e.g. 5), the next pick is forced to index 7 and the
                // count restarts.
                TempI = 7;
                TurnCount = 0;
                NeedTurn = Random.Range(5, 7);
            }

            for (int j = 0; j < MainOneObjectCount; ++j)
            {
                if(!MainScriptsOfBobjects[TempI,j].IsEnabled())
                {
                    MainScriptsOfBobjects[TempI,j].Enable();
                    TempJ = j;
                    return;
                }
            }

            Count++;
            if(Count > 1000)
                return;
        } while (Found == false);
    }

    /// <summary>
    /// Lays copies end to end from MainMaxLastPosition until the strip passes the right screen
    /// edge, then stores the new right edge. For example, start 8, width 3 and no gap put the
    /// centre at 9.5 and move Offset to 11; with ScreenWidth 16 the loop stops, since 11 &gt; 8.
    /// </summary>
    public void GenerateObjects()
    {
        float Offset = MainMaxLastPosition;
        int Count = 0;
        bool Found = false;
        do
        {
            GetRandomObject();

            float Interval = 0;

            // Draws of 801 to 999 out of 0 to 999 add a gap, roughly one placement in five.
            if(Random.Range(0,1000) > 800)
                Interval   = MainInterval;

            // Centre of the copy: half its width past the current end, plus any gap before it.
            MainPositions[TempI,TempJ].x = Offset + MainPrototypesWidth[TempI]/2 + Interval;
            Offset += MainPrototypesWidth[TempI] + Interval;

            MainObjectsPool[TempI,TempJ].transform.position = MainPositions[TempI,TempJ];
            TurnCount++;

            if(Offset > ScreenWidth/2)
            {
                Found = true;
                MainMaxLastPosition = Offset;
            }

            // After more than 1000 placements the method returns without updating
            // MainMaxLastPosition, so the next Update tries again.
            Count++;
            if(Count > 1000)
                return;
        }while(Found == false);
    }
    /// <summary>
    /// Same strip fill as GenerateObjects, for the second layer, except that the gap is never zero
    /// and TurnCount is not touched.
    /// </summary>
    public void GenerateSecondObjects()
    {
        float Offset = SecondMaxLastPosition;
        int Count = 0;
        bool Found = false;
        do
        {
            GetSecondRandomObject(SecondScriptsOfBobjects);

            float Interval  = SecondInterval;
            // This is the float overload of Random.Range, so the gap lies between SecondInterval
            // and 1.2 times it; for example, 2 gives 2 to 2.4.
            Interval       += Random.Range(0,Interval/5);

            SecondPositions[TempI,TempJ].x = Offset + SecondPrototypesWidth[TempI]/2 + Interval;
            Offset += SecondPrototypesWidth[TempI] + Interval;

            SecondObjectsPool[TempI,TempJ].transform.position = SecondPositions[TempI,TempJ];

            if(Offset > ScreenWidth/2)
            {
                Found = true;
                SecondMaxLastPosition = Offset;
            }

            Count++;
            if(Count > 1000)
                return;
        } while (Found == false);
    }
    /// <summary>
    /// Fills the third layer the same way, using ThirdInterval for the gap.
    /// </summary>
    public void GenerateThirdObjects()
    {
        float Offset = ThirdMaxLastPosition;
        int Count = 0;
        bool Found = false;
        do
        {
            GetSecondRandomObject(ThirdScriptsOfBobjects);

            float Interval  = ThirdInterval;
            Interval       += Random.Range(0,Interval/5);

            ThirdPositions[TempI,TempJ].x = Offset + ThirdPrototypesWidth[TempI]/2 + Interval;
            Offset += ThirdPrototypesWidth[TempI] + Interval;

            ThirdObjectsPool[TempI,TempJ].transform.position = ThirdPositions[TempI,TempJ];

            if(Offset > ScreenWidth/2)
            {
                Found = true;
                ThirdMaxLastPosition = Offset;
            }

            Count++;
            if(Count > 1000)
                return;
        } while (Found == false);
    }
    /// <summary>
    /// Shared picker for the second and third layers. It chooses a prototype row of the given pool,
    /// enables its first disabled copy and records the choice in TempI and TempJ. It exits only by
    /// return, at the latest after 1001 failed attempts.
    /// </summary>
    void GetSecondRandomObject(ObjectsMainScript[,] Array)
    {
        bool Found = false;
        int Count = 0;
        do
        {
            // When Parameters.PoliceActivate is set and the pool has more than 11 rows, the first
            // attempt is forced to index 11; later attempts draw from the full range 0 to
            // GetLength(0) - 1.
            if((Parameters.PoliceActivate)&&(Array.GetLength(0) > 11)&&(Count == 0))
                TempI = 11;
            else
                TempI = Random.Range(0,Array.GetLength(0));

            for (int j = 0; j < Array.GetLength(1); ++j)
            {
                if(!Array[TempI,j].IsEnabled())
                {
                    Array[TempI,j].Enable();
                    TempJ = j;
                    return;
                }
            }

            Count++;
            if(Count > 1000)
                return;
        } while (Found == false);
    }
}
