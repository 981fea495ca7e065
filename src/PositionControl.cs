/*
 * Moves the object over a heightmap terrain and shares its position through a static field that
 * getPosition returns. Update reads the cached heights at row y, taken from the terrain's z
 * offset, and column x, then blends two rows into the ground height h and sets inair. FixedUpdate
 * steers in flymode from the Controller's angles, applies gravity and speed, and settles a
 * grounded object toward h. Until enable is called, the object is pinned at the origin.
 */
using UnityEngine;

public class PositionControl : MonoBehaviour
{
	const float G = -0.0015f;
	const float DEADZONE = 2.5f;
	const float MAXSPEED = .5f;

	/// <summary>
	/// Heightmap column that Update samples; in flymode, FixedUpdate recomputes it from the
	/// Controller's x position, centred at th/2.
	/// </summary>
	private int x = 128;
	private static Vector3 pos;
	private Terrain terr;
	private Terrain pterr;
	private float[,] heights;
	private bool fupenabled = false;
	private bool flymode = false;
	private Vector3 speed = Vector3.zero;
	
	[SerializeField]
	public Material[] sboxes;

	private int tw;
	private int th;
	private float tz;
	private float tx;
	private float fY;
	private float z0;
	private float z1;
	private float h;	
	private float ph;
	private float px;
	private float py;
	private float ax;
	private float ay;
	private bool inair = false;
	private int y;
	private Vector3 tmpv3 = Vector3.zero;
	// Use this for initialization
	void Start ()
	{
	}

	public void quitLevel()
	{
		APIGateway.UnityStartScene(3);
	}

	public void enable()
	{	
		fupenabled = true;
	}
	public void disable()
	{	
		fupenabled = false;
	}

	public void enableFlymode ()
	{
		flymode = true;
	}
	public void setSkybox(int i)
	{
Debug.Log("!!!!!!"+i);
Debug.Log("!!!!!!"+sboxes[i]);
		RenderSettings.skybox = sboxes[i];
	}
	public static Vector3 getPosition()
	{
		return pos;
	}
	void initTerain()
	{
		if (terr)
		{
			return;
		}
		terr = Terrain.activeTerrain;

		if (terr && terr != pterr)
		{
			tw = terr.terrainData.heightmapWidth;
	        th = terr.terrainData.heightmapHeight;
			tz = terr.terrainData.size.z;
			tx = terr.terrainData.size.x;
			Debug.Log("Terrain found: " + terr.name +"("+tw+","+th+") "+tx);
			heights = terr.terrainData.GetHeights(0,0,tw,th);
			pterr = terr;
		}
	}

	void FixedUpdate() {
		if (!fupenabled)
		{
			this.transform.position = Vector3.zero;
			pos = this.transform.position;
			return;
		}
		if (!terr)
		{
			return;
		}
		if (flymode)
		{		
			// With tx 1000 and th 513, a Controller x of -5.1 maps to column 256.
			x = Mathf.FloorToInt((Controller.getPosition().x+5.1f)/tx * th) + th/2;
		
			py = - ((Controller.getElevation()+180) % 360-180);
			px = (Controller.getAzimuth()+180) % 360-180;
			py += 10;
			// More than 24 columns off centre, a push back overrides steering; inside that band,
			// an azimuth past the deadzone gives 1 or -16.
			if (x < th/2-24)
			{
				ax = .5f;
			}
			else if (x > th/2+24)
			{
				ax = -.5f;
			}
			else 
			{
				ax = (Mathf.Abs(px)>DEADZONE) ? px>0 ? 1 : -16 : 0;
			}
			if (Controller.getPosition().y > 170)
			{
				speed.y = -.1f;
			}
			else
			{
				ay = (Mathf.Abs(py)>DEADZONE) ? py>0? 1 : -16 : 0;
			}
			if (inair && ax == 0)
			{
				if (Mathf.Abs(speed.x) > MAXSPEED)
				{
					ax = speed.x>0 ? -MAXSPEED : MAXSPEED;
				}
				else
				{
					ax = -speed.x*100;
				}
			}
			speed.x += ax/100;
			speed.x = Mathf.Clamp(speed.x, -MAXSPEED, +MAXSPEED);
			if (!inair)
			{
				speed.x/=2;
			}
			speed.y += ay/100;
			speed.y = Mathf.Clamp(speed.y, -MAXSPEED, +MAXSPEED);
		}
		if (inair)
		{
			speed.y += G;
		}
		else if (speed.y < 0)
		{
			speed.y = G; //bump gently running speeds;
		}
		this.transform.position += speed;
		pos = this.transform.position;
		if (!inair)
		{
			ph = this.transform.position.y;
			// A grounded object moves halfway toward h on each call while it is more than .05
			// away.
			if (Mathf.Abs (ph - h) > .05)
			{
				tmpv3.x = this.transform.position.x;
				tmpv3.y = (ph+h)/2;
				tmpv3.z = this.transform.position.z;
				this.transform.position = tmpv3;
				pos = this.transform.position;
			}
		}
	}	// Update is called once per frame
	void Update ()
	{
		if (!fupenabled)
		{
			return;
		}
		if (!terr)
		{	
			initTerain();
		}
		if (!terr)
		{
			Debug.Log ("No terr");
			return;
		}
		// At terrain z -50, tz 1000 and tw 513, fY is 25.65, so rows 25 and 26 are blended at .65.
		fY = terr.transform.position.z/-tz*tw;
		y = (int)Mathf.Floor(fY);
		if (y<0)
		{
			return;
		}
		if (y>=tw)
		{
			// Past the last row, the terrain is dropped so the next Update looks it up again.
			terr = null;
			return;
		}
		z0 = 800*heights[y,x];
		if (y+1>=tw)
		{
			z1 = z0;
		}
		else
		{
			z1 = 800*heights[y+1,x];
		}
		h = z0 + (z1-z0)*(fY-y);
		inair = this.transform.position.y > h;

		if (!inair)
		{
			ph = this.transform.position.y;
			if (Mathf.Abs (ph - h) > .05)
			{
				tmpv3.x = this.transform.position.x;
				tmpv3.y = (ph+h)/2;
				tmpv3.z = this.transform.position.z;
				this.transform.position = tmpv3;
				pos = this.transform.position;
			}
		}
	}
}
