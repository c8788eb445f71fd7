/*
 * Once the frame time added up since the last reset reaches coolDown, this compares it with the
 * system-clock time that passed over the same span. A gap above the tolerance raises pt, and a
 * match lowers it down to no less than zero. When pt reaches the limit, the player is kicked
 * through playerControl.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ASH : MonoBehaviour
{
    public PlayerControl playerControl;

	ObscuredInt pt = 0;
	System.DateTime lastDateTime;

	ObscuredInt detection = 0;

	ObscuredFloat coolDown = 1f;
	ObscuredFloat mistake = 0.03f;

	ObscuredInt ptMax = 4;

	ObscuredFloat gameTimer = 0f;

	void Start()
	{
		pt = 0;
		ResetTimer();
	}

	void ResetTimer()
	{
		lastDateTime = System.DateTime.Now;
		gameTimer = 0;
	}

	void Update()
	{
		gameTimer += Time.deltaTime;

		if ( gameTimer >= coolDown )
		{
			float sec = Mathf.Abs((float)( System.DateTime.Now - lastDateTime ).TotalSeconds);

			float difference = Mathf.Abs( (float)gameTimer - sec );
			if ( difference > mistake )
			{
				pt++;
			}
			else
			{
				pt--;

				if ( pt < 0 )
				{
					pt = 0;
				}
			}

			// With ptMax at 4, four mismatches in a row kick the player, and each match in between
			// cancels one of them.
			if ( pt >= ptMax )
			{
				KickPlayer();

				pt = 0;
			}

			ResetTimer();
		}


	}

	void KickPlayer ()
	{
        playerControl.Kick();
	}
}
