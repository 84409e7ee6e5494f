/// <summary>
/// Makes child lights flicker now and then and swing at intervals. CollectLanterns runs from Start
/// and records each child that has a Light as a PieceState. Update counts down two random timers.
/// When the pulse timer runs out, it starts one of three flicker coroutines on a random lantern.
/// When the swing timer runs out, ResetLanternRotations runs every frame until the first lantern's
/// Y angle returns near where it started. That call then restores every rotation and restarts the
/// swing timer.
/// </summary>
[System.Serializable]
public class LanternFlicker : UnityEngine.MonoBehaviour
{
	private GameController gameController;

	/// <summary>
	/// Delays between flicker events are drawn from minPulseDelay to maxPulseDelay, which the
	/// constructor sets to 15 and 55 seconds.
	/// </summary>
	private float minPulseDelay;

	private float maxPulseDelay;

	/// <summary>
	/// Rest between swings is drawn from 35 to 55 seconds.
	/// </summary>
	private float minSwingDelay;

	private float maxSwingDelay;

	/// <summary>
	/// Holds the PieceState entries built by CollectLanterns. Tag is the Transform, Offset is the
	/// light's original intensity and Rotation is the original rotation.
	/// </summary>
	private UnityScript.Lang.Array lanterns;

	private float pulseTimer;

	private bool pulseTimerRunning;

	private float swingTimer;

	private bool swingTimerRunning;

	private float startAngleY;

	private bool isRotating;

	public LanternFlicker()
	{
		this.minPulseDelay = 15;
		this.maxPulseDelay = 55;
		this.minSwingDelay = 35;
		this.maxSwingDelay = 55;
		this.lanterns = new UnityScript.Lang.Array();
	}

	public virtual void Start()
	{
		this.gameController = ((GameController)UnityEngine.GameObject.Find("_main").GetComponent(typeof(GameController)));
		this.CollectLanterns();
		// Reads lanterns[0], so at least one lit child must exist by this point, and it becomes
		// the angle reference for the whole group.
		this.startAngleY = ((UnityEngine.Transform)((PieceState)this.lanterns[0]).Tag).eulerAngles.y;
		this.isRotating = true;
		this.pulseTimerRunning = true;
		this.pulseTimer = UnityEngine.Random.Range(this.minPulseDelay,this.maxPulseDelay);
		this.swingTimerRunning = true;
		this.swingTimer = UnityEngine.Random.Range(this.minSwingDelay,this.maxSwingDelay);
	}

	public virtual void Update()
	{
		this.pulseTimer -= UnityEngine.Time.deltaTime;
		// An expired timer only clears its running flag here. The pulse block below restarts its
		// timer at once, while the swing flag stays cleared until ResetLanternRotations finishes a
		// swing.
		if(!(this.pulseTimer > 0))
		{
			this.pulseTimerRunning = false;
		}
		this.swingTimer -= UnityEngine.Time.deltaTime;
		if(!(this.swingTimer > 0))
		{
			this.swingTimerRunning = false;
		}
		if(!this.pulseTimerRunning)
		{
			this.pulseTimerRunning = true;
			this.pulseTimer = UnityEngine.Random.Range(this.minPulseDelay,this.maxPulseDelay);
			// The integer Range excludes 3, so each of the three sequences has an equal chance.
			int sequence = UnityEngine.Random.Range(0,3);
			if(sequence == 0)
			{
				this.StartCoroutine(this.LongFlickerSequence());
			}
			else if(sequence == 1)
			{
				this.StartCoroutine(this.QuickFlickerSequence());
			}
			else
			{
				this.StartCoroutine(this.SinglePulseSequence());
			}
		}
		if(!this.swingTimerRunning)
		{
			this.isRotating = true;
			this.ResetLanternRotations();
		}
	}

	public virtual void ResetLanternRotations()
	{
		if(this.isRotating)
		{
			System.Collections.IEnumerator lanternEnumerator = this.lanterns.GetEnumerator();
			while (lanternEnumerator.MoveNext())
			{
				PieceState lantern = ((PieceState)lanternEnumerator.Current);
				// The current theme's spinLanternsAboutY and spinLanternsAboutZ flags choose the
				// axes, turning each lantern at 25 and 40 degrees per second regardless of frame
				// rate.
				if((bool)UnityScript.Lang.UnityRuntimeServices.GetProperty(this.gameController.ThemeList[this.gameController.LevelIndex],"spinLanternsAboutY"))
				{
					((UnityEngine.Transform)lantern.Tag).transform.Rotate((UnityEngine.Vector3.up * UnityEngine.Time.deltaTime * 25),UnityEngine.Space.Self);
				}
				if((bool)UnityScript.Lang.UnityRuntimeServices.GetProperty(this.gameController.ThemeList[this.gameController.LevelIndex],"spinLanternsAboutZ"))
				{
					((UnityEngine.Transform)lantern.Tag).transform.Rotate((UnityEngine.Vector3.forward * UnityEngine.Time.deltaTime * 40),UnityEngine.Space.Self);
				}
			}
			// The swing ends once the first lantern's Y angle lands in the 2-degree band just
			// below its start. At 25 degrees per second it crosses that band in about 0.08 s.
			if((((UnityEngine.Transform)((PieceState)this.lanterns[0]).Tag).eulerAngles.y < this.startAngleY && ((UnityEngine.Transform)((PieceState)this.lanterns[0]).Tag).eulerAngles.y >= this.startAngleY - 2))
			{
				this.isRotating = false;
				// Snaps each lantern back to its collected rotation, which also undoes any Z spin,
				// then restarts the swing timer.
				System.Collections.IEnumerator restoreEnumerator = this.lanterns.GetEnumerator();
				while (restoreEnumerator.MoveNext())
				{
					PieceState lantern = ((PieceState)restoreEnumerator.Current);
					((UnityEngine.Transform)lantern.Tag).transform.rotation = lantern.Rotation;
				}
				this.swingTimerRunning = true;
				this.swingTimer = UnityEngine.Random.Range(this.minSwingDelay,this.maxSwingDelay);
			}
		}
	}

	public virtual System.Collections.IEnumerator LongFlickerSequence()
	{
		// The integer Range excludes lanterns.length, so the index stays within the list.
		int index = ((int)UnityEngine.Mathf.Round(((float)UnityEngine.Random.Range(0,this.lanterns.length))));
		PieceState lantern = ((PieceState)this.lanterns[index]);
		for (int i = 0; i < 2; i++)
		{
			((UnityEngine.Transform)lantern.Tag).light.intensity = lantern.Offset * 0.55f;
			// Dims to 55% twice, 0.12 s down and 0.12 s up each time, then holds dim for 0.6 s and
			// blinks once more. That is about 1.32 s in all, ending at full Offset.
			yield return new UnityEngine.WaitForSeconds(0.12f);
			((UnityEngine.Transform)lantern.Tag).light.intensity = lantern.Offset;
			yield return new UnityEngine.WaitForSeconds(0.12f);
		}
		((UnityEngine.Transform)lantern.Tag).light.intensity = lantern.Offset * 0.55f;
		yield return new UnityEngine.WaitForSeconds(0.6f);
		((UnityEngine.Transform)lantern.Tag).light.intensity = lantern.Offset;
		yield return new UnityEngine.WaitForSeconds(0.12f);
		((UnityEngine.Transform)lantern.Tag).light.intensity = lantern.Offset * 0.55f;
		yield return new UnityEngine.WaitForSeconds(0.12f);
		((UnityEngine.Transform)lantern.Tag).light.intensity = lantern.Offset;
	}

	public virtual System.Collections.IEnumerator QuickFlickerSequence()
	{
		// Two 0.12 s dips to half intensity, about 0.48 s in total.
		int index = ((int)UnityEngine.Mathf.Round(((float)UnityEngine.Random.Range(0,this.lanterns.length))));
		PieceState lantern = ((PieceState)this.lanterns[index]);
		for (int i = 0; i < 2; i++)
		{
			((UnityEngine.Transform)lantern.Tag).light.intensity = lantern.Offset * 0.5f;
			yield return new UnityEngine.WaitForSeconds(0.12f);
			((UnityEngine.Transform)lantern.Tag).light.intensity = lantern.Offset;
			yield return new UnityEngine.WaitForSeconds(0.12f);
		}
	}

	public virtual System.Collections.IEnumerator SinglePulseSequence()
	{
		// One dip to half intensity that lasts 0.5 s.
		int index = ((int)UnityEngine.Mathf.Round(((float)UnityEngine.Random.Range(0,this.lanterns.length))));
		PieceState lantern = ((PieceState)this.lanterns[index]);
		((UnityEngine.Transform)lantern.Tag).light.intensity = lantern.Offset * 0.5f;
		yield return new UnityEngine.WaitForSeconds(0.5f);
		((UnityEngine.Transform)lantern.Tag).light.intensity = lantern.Offset;
	}

	public virtual void CollectLanterns()
	{
		System.Collections.IEnumerator childEnumerator = this.transform.GetEnumerator();
		while (childEnumerator.MoveNext())
		{
			UnityEngine.Transform tr = ((UnityEngine.Transform)childEnumerator.Current);
			// Only direct children are visited, and those without a Light are skipped.
			if((bool)((UnityEngine.Light)((UnityEngine.Component)tr).light))
			{
				PieceState lantern = new PieceState();
				lantern.Tag = tr;
				// This stored intensity is the level that every flicker sequence restores.
				lantern.Offset = ((UnityEngine.Light)((UnityEngine.Component)tr).light).intensity;
				lantern.Rotation = tr.rotation;
				this.lanterns.push(lantern);
			}
		}
	}
}
