/*
 * Shows one course tile: name and location, a streamed image over a default placeholder, the flag,
 * coming-soon and new badges, and locked or unlocked state with the unlock level. Every Init path
 * ends in the single-course Init, which resets the image, loads it and then applies the course
 * data. UpdateLockedTitle can be called again to refresh lock state, and OnDestroy releases the
 * image request.
 */
using UnityEngine;
using TORRIFEN.DAO;

public class CourseSelector : MonoBehaviour
{
    /// <summary>
    /// Copied from the course config in SetCourseData, so it is set only after Init.
    /// </summary>
    public string courseId { get; private set; }
	
	// sections
	[Header("Sections")]
	public GameObject lockedSelection;
	public GameObject unlockedSelection;
	public GameObject selectionSection;
	public GameObject comingSoon;
	public GameObject newCourse;
	public GameObject fullCourse;

	// labels
	[Header("Labels")]
	public UILabel courseNameTop;
	public UILabel courseNameBottom;
    public UILabel unlockLevel;
    public UILabel purchaseBundleTimer;

	// textures
	[Header("Textures")]
	public UnityEngine.Texture defaultTexture; 
	public UITexture courseLock;
    public UITexture flag;
	public GUIStreamedTexture courseImage; 

    // buttons
    [Header("Buttons")]
    public UIButton unlockButton;

	// cc course data
	public CourseConfig.Course course;
    public CCCourse ccCourse;

    /// <summary>
    /// The tile's own UIPanel is removed at once, before Init runs.
    /// </summary>
    public void DestroyPanelThenInit( CourseConfig.Course course)
    {
        DestroyImmediate( gameObject.GetComponent<UIPanel>() );
        Init(course);
    }

    public void Init(CCCourse course, CourseConfig.Course courseConfig)
    {
        this.ccCourse = course;
        Init(courseConfig);
    }

	public void Init( CourseConfig.Course course )
	{
		// Placeholder shown until the streamed image replaces it.
		courseImage.baseTexture.mainTexture = defaultTexture;
		this.course = course;
		LoadCourseImage();
		SetCourseData();
	}

	public void UpdateLockedTitle()
	{
		if ( CourseLogic.IsCourseLocked( course ) )
			LockCourse();
		else
			UnlockCourse();
	}

    public void SetHighlight()
    {
		selectionSection.SetActive(true);
    }

    public void RemoveHighlight()
    {
		selectionSection.SetActive(false);
    }

	void LoadCourseImage()
	{
        string path = MediaProvider.GetTabletMediaUrl(course.courseImage + ".png");

        ImageLoader.instance.Load(this, path, courseImage, ImageLoader.Flags.None);
    }

	void SetCourseData()
	{
		courseId = course.courseId;
		courseNameTop.text = course.name.ToUpper();
		courseNameBottom.text = course.location.ToUpper();

        if (course.comingSoon && comingSoon != null)
			comingSoon.SetActive(true);
		// newCourse wins over comingSoon, so a course with both flags shows only the new badge.
		if (course.newCourse) 
		{
			if(newCourse != null)
				newCourse.SetActive(true);
			if(comingSoon != null)
				comingSoon.SetActive(false);
		}
        // Lock state is applied only on tiles that have a purchase bundle timer label. Other tiles
        // keep whatever lock sections they start with.
        if (purchaseBundleTimer != null)
        {
            purchaseBundleTimer.text = string.Empty;
            UpdateLockedTitle();
        }

        // set course flag
        string flagPath = "Textures/HD/sc_flag_" + course.flag + "_hd";
        flag.mainTexture = TORRIFENResources.Load( flagPath ) as Texture2D;
	}

    void LockCourse()
	{
		lockedSelection.SetActive(true);
		unlockedSelection.SetActive(false); 
		// The full-course marker is shown only when the course has both a front and a back nine
		// for stroke play.
		fullCourse.SetActive( course.strokePlay.back9 != null && course.strokePlay.front9 != null );
        // The unlock level is inserted into the courselUnlocks string.
        unlockLevel.text = string.Format(StringTable.GetString("courselUnlocks"), course.unlocksAtLevel.ToString());
	}

	void UnlockCourse()
	{
		fullCourse.SetActive( false );
		lockedSelection.SetActive(false);
		unlockedSelection.SetActive(true); 
    }

    void OnDestroy()
    {
        ImageLoader.instance.Remove(this);
    }
}
