/*
 * Animates the ship's face. A repeating four-second timer shows the blinking_eyes overlay,
 * alternating single and double blinks. UpdateExpression picks a face by choosing one of two
 * textures and a vertical offset on _MainTex.
 */
using UnityEngine;

public class SpaceshipExpressions : MonoBehaviour
{
	public Texture expressionsTexture_1;
	public Texture expressionsTexture_2;
	
	private GameObject blinkingEyes;
	private GameObject expression;

	private bool doubleBlink;
	
	private int currentExpressionType;

	private Material material;

	/// <summary>
	/// Static but set again in each Awake; the ID for _MainTex is the same for every instance.
	/// </summary>
	private static int mainTexID;

	void Awake()
	{
		blinkingEyes = transform.Find("blinking_eyes").gameObject;
		expression = transform.Find("expression").gameObject;

		// Reading renderer.material gives this object its own material instance, so changes do not
		// reach other objects that share the asset.
		material = expression.GetComponent<Renderer>().material;

		mainTexID = Shader.PropertyToID("_MainTex");

		blinkingEyes.SetActive(false);

		InvokeRepeating("blink",4.0f,4.0f);
	}
	
	private void CycleExpressions()
	{
		// Cycles through 0 to 5 and wraps to 0; e.g. after 5 the next type is 0.
		currentExpressionType++;
		
		if(currentExpressionType > 5)
		{
			currentExpressionType = 0;
		}
		
		UpdateExpression( currentExpressionType );
	}

	public void UpdateExpression ( int type )
	{
		// Only 0, 2 and 4 have their own faces; every other value, including the 6 the collision
		// code can pass, gets the angry face. The texture is swapped only when it differs, then
		// the offset picks a row at 0, -0.332 or -0.664.
		switch(type)
		{
		case 0:  //standing_still_1
			if(expression.GetComponent<Renderer>().material.GetTexture(mainTexID) != expressionsTexture_1)
			{
				expression.GetComponent<Renderer>().material.SetTexture(mainTexID,expressionsTexture_1);
			}
			expression.GetComponent<Renderer>().material.SetTextureOffset(mainTexID, new Vector2(0.0f,0.0f));
			break;
		case 2:  //standing_still_2
			if(expression.GetComponent<Renderer>().material.GetTexture(mainTexID) != expressionsTexture_2)
			{
				expression.GetComponent<Renderer>().material.SetTexture(mainTexID,expressionsTexture_2);
			}
			expression.GetComponent<Renderer>().material.SetTextureOffset(mainTexID, new Vector2(0.0f,0.0f));
			break;
		case 4:  //shocked
			if(expression.GetComponent<Renderer>().material.GetTexture(mainTexID) != expressionsTexture_2)
			{
				expression.GetComponent<Renderer>().material.SetTexture(mainTexID,expressionsTexture_2);
			}
			expression.GetComponent<Renderer>().material.SetTextureOffset(mainTexID, new Vector2(0.0f,-0.332f));
			break;
		default:  //angry
			if(expression.GetComponent<Renderer>().material.GetTexture(mainTexID) != expressionsTexture_2)
			{
				expression.GetComponent<Renderer>().material.SetTexture(mainTexID,expressionsTexture_2);
			}
			expression.GetComponent<Renderer>().material.SetTextureOffset(mainTexID, new Vector2(0.0f,-0.664f));
			break;
		}
	}
	
	private void blink()
	{
		// The flag flips after each call, so ticks alternate: a single 0.2 s blink, then a double
		// blink that is 0.2 s on, 0.1 s off and 0.2 s on.
		if(doubleBlink)
		{
			blinkingEyes.SetActive(true);
			CancelInvoke("finishFirstBlink");
			CancelInvoke("finishSecondBlink");
			CancelInvoke("startSecondsBlink");
			Invoke("finishFirstBlink",0.2f);

		}
		else
		{
			blinkingEyes.SetActive(true);
			CancelInvoke("finishBlink");
			Invoke("finishBlink",0.2f);
		}

		doubleBlink = !doubleBlink;
	}

	void finishFirstBlink()
	{
		blinkingEyes.SetActive(false);
		CancelInvoke("startSecondBlink");
		Invoke("startSecondBlink",0.1f);;
	}

	void startSecondBlink()
	{
		blinkingEyes.SetActive(true);
		CancelInvoke("finishBlink");
		Invoke("finishBlink",0.2f);
	}

	void finishBlink()
	{
		blinkingEyes.SetActive(false);
	}
}
