/*
 * Plays a door-closing or door-opening scene transition and draws a full-screen pixelate-and-fade
 * quad after the camera renders. Prepare picks the door animation and shows or hides the loading
 * indicator based on the transition state, then sets the run time. Process keeps the transition
 * going until that time has passed, and OnRender draws the quad through every shader pass. Update
 * watches the door animator and destroys the mask and this object once the opening animation has
 * played through.
 */
using UnityEngine;
using ZendaRa;

// Pixelate door transition
[AddComponentMenu ("Scripts/SceneManager/Door Transition")]
public class SMDoorTransition : SMPostRenderTransition {

	public float maxBlockSize = 50.0f;
	public float pixelateDuration = 2.0f; // duration of pixelate effect
	public float pixelateStartOffset = 0.0f;
	public float fadeStartOffset = 1.5f; // fade starts after these many seconds
	public float fadeDuration = 0.5f; // duration of fade-out effect

	public GameObject[] objShowArray; //不同阶段出现的物体

	private Material material; // used to draw image
	private float duration;
	private float pixelateProgress;
	private float fadeProgress;
	private Transform loadTran;

	private AnimatorStateInfo animatorInfo;

	protected Animator doorAnimator;
	protected GameObject lodingObj;

	protected override void Awake ()
	{
		base.Awake ();

		// These child paths must exist in the prefab, because Find returns null otherwise and the
		// chained call throws.
		doorAnimator = transform.Find ("Canvas/men").GetComponent<Animator> ();
		lodingObj = transform.Find ("Canvas/loading").gameObject;
		loadTran = transform.Find ("Canvas/loading/load");

		loadTran.RotateAround (Vector3.zero, Vector3.forward,360.0F);
	}

	// build material and calculate animation duration
	protected override void Prepare()
	{

		if ( material == null )
		{
			material = new Material( Shader.Find("Scene Manager/Pixelate Effect") );
		}

		// With the defaults this is max(0 + 2, 1.5 + 0.5) = 2 seconds.
		duration = Mathf.Max(this.pixelateStartOffset + this.pixelateDuration, this.fadeStartOffset + this.fadeDuration);

		switch (state) {
		case SMTransitionState.In:
			doorAnimator.Play ("on");
			lodingObj.SetActive (false);
			break;
		case SMTransitionState.Out:
			doorAnimator.Play ("off");
			lodingObj.SetActive (true);
			break;
		}
	}
	
	// calc elapsed time
	protected override bool Process(float elapsedTime)
	{
		return elapsedTime < duration;
	}
	
	// draw image
	protected override void OnRender()
	{
		GL.PushMatrix();
		// LoadOrtho maps the screen to 0..1, so the unit quad below covers it exactly.
		GL.LoadOrtho();
		GL.LoadIdentity();
		
		DrawImage();
		
		GL.PopMatrix();
	}
	
	void DrawImage()
	{
		// A progress of 0 gives a block size of 1, which is a plain image, and a progress of 1
		// with the default maximum gives 51.
		material.SetFloat("_BlockSize", pixelateProgress * maxBlockSize + 1.0f);
		material.SetFloat("_FadeOffset", fadeProgress);
		
		for (var i = 0 ; i < material.passCount ; ++i)
		{
			material.SetPass(i);
			
			GL.Begin(GL.QUADS);
			GL.TexCoord3(0, 0, 0);
			GL.Vertex3( 0,0,0 );
			GL.TexCoord3(0, 1, 0);
			GL.Vertex3( 0,1,0 );
			GL.TexCoord3(1, 1, 0);
			GL.Vertex3( 1,1,0 );
			GL.TexCoord3(1, 0, 0);
			GL.Vertex3( 1,0,0 );
			GL.End();
		}
	}

	public override void OnEnterTransition()
	{
		base.OnEnterTransition ();
		this.transitionCamera.enabled = false;
	}

	public override void OnExitTRansition()
	{
		base.OnExitTRansition ();
		this.transitionCamera.enabled = true;
	}

	void Update ()
	{
		animatorInfo = doorAnimator.GetCurrentAnimatorStateInfo (0);

		if(animatorInfo.normalizedTime > 1 && animatorInfo.IsName("on"))
		{
			Destroy (mask);
			Destroy (this.gameObject);
		}

	}
}
