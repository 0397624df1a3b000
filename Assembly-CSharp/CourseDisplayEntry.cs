/*
 * Shows a course's name, streamed preview image and flag. It has a highlight section that callers
 * switch on or off.
 */
using UnityEngine;
using TORRIFEN.DAO;

public class CourseDisplayEntry : MonoBehaviour
{
	// sections
	[Header("Sections")]
	public GameObject highlightSection;


	// labels
	[Header("Labels")]
	public UILabel courseName;


	// textures
	[Header("Textures")]
	public GUIStreamedTexture courseTexture; 
	public UITexture courseFlag;

	public void Init( CourseConfig.Course courseConfig )
	{
		LoadCourseTexture( courseConfig );
		LoadCourseFlag( courseConfig );
		courseName.text = courseConfig.name;
	}

    public void SetHighlight()
    {
		highlightSection.SetActive(true);
    }

    public void RemoveHighlight()
    {
		highlightSection.SetActive(false);
    }

    void LoadCourseTexture( CourseConfig.Course courseConfig)
    {
        // The remote image URL is the course image name plus .png, passed through MediaProvider.
        string path = MediaProvider.GetTabletMediaUrl(courseConfig.courseImage + ".png");
        ImageLoader.instance.Load(this, path, courseTexture, ImageLoader.Flags.None);
    }

	void LoadCourseFlag( CourseConfig.Course courseConfig)
	{
		// The flag is loaded from bundled resources by a path built from the flag code, so flag X
		// gives Textures/HD/sc_flag_X_hd. If the result is not a Texture2D, the texture is set to
		// null.
		string path = "Textures/HD/sc_flag_" + courseConfig.flag + "_hd";
		courseFlag.mainTexture = TORRIFENResources.Load(path) as Texture2D;
	}
}
