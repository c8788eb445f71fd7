using UnityEngine;

namespace Library{
	public class MathLib{
		public MathLib(){
		}
		
		/// <summary>
		/// progress*inCycle is read as degrees: progress 0.25 with inCycle 360 gives sin(90°) = 1.
		/// </summary>
		public static float GetValueInSinCurve(float progress, float inCycle){
			return Mathf.Sin(progress*inCycle*Mathf.Deg2Rad);
		}

		public static Vector3 RotationLerp(Vector3 from, Vector3 to, float progress){
			Vector3 ret = new Vector3(
						Mathf.LerpAngle(from.x, to.x, progress),
						Mathf.LerpAngle(from.y, to.y, progress),
						Mathf.LerpAngle(from.z, to.z, progress)
			);
			return ret;
		}

		public static bool isSameSign(float x1, float x2){
			Debug.LogError(x1+", "+x2);
			// Zero counts as sharing a sign with any value.
			if(x1 == 0 || x2 == 0 || x1 == x2){
				Debug.LogError("true");
				return true;
			}
			if(x1 > 0){
				Debug.LogError(x2>0);
				return x2 > 0;
			}
			else{
				Debug.LogError(x2<0);
				return x2 < 0;
			}
		}
		public static bool isSameDirection(Vector3 v1, Vector3 v2){
			// Vector3 is a struct, so this normalizes local copies and the caller's vectors stay
			// unchanged.
			v1.Normalize();
			v2.Normalize();
			// A dot above 0.95 means the directions lie within about 18 degrees.
			if(Vector3.Dot(v1, v2)>0.95f){
				return true;
			}
			return false;
		}
		
		public static float AngleBetween(Vector3 originForward, Vector3 newForward, Vector3 negativeVector, bool toFullClock = false)
        {
            // Calculate the angle between the vectors.
 
            float angle = Vector3.Angle(newForward,originForward);
            // Get a vector that is clockwise from the left-right plane.
 
         

            Vector3 clockwise = negativeVector*-1;
           

            // Get the signed angle from these pieces of information.
 
            float signedAngle = Mathf.Sign(Vector3.Dot(newForward, clockwise)) * angle;
            if(toFullClock){
            // Maps -90 to 270, so results fall in 0..360.
            signedAngle = (signedAngle+360)%360;
            }
            return signedAngle;
        }

				public static float percentBetween(float value, float min, float max){
					// value 0 with min -10 and max 10 gives 10 / 20 = 0.5.
					return (value - min) / (max - min);
				}

				public static float[] separateOneInto(int parts, bool includeHeadTail = true){
					float[] ret = new float[parts];
					for(int i = 0; i < parts; i++){
						// Even steps from 0 to 1: parts 5 gives 0, .25, .5, .75, 1; without the head and
						// tail, parts 3 gives .25, .5, .75, and a single part sits at .5.
						ret[i] = (includeHeadTail && parts > 1) ? ((float)i) / ((float)(parts-1)) : ((float)(i + 1)) / ((float)(parts + 1));
					}
					return ret;
				}

				/// <summary>
				/// Rect x and y are read as the centre, not the corner.
				/// </summary>
				public static bool AABB(Rect a, Rect b){
					if(a.x - a.width/2 > b.x + b.width/2){
							return false;
					}
					if(b.x - b.width/2 > a.x + a.width/2){
							return false;
					}
					if(a.y + a.height/2 < b.y - b.height/2){
							return false;
					}
					if(b.y + b.height/2 < a.y - a.height/2){
							return false;
					}
					return true;
			}
		/// <summary>
		/// A.x = 1.23 => separateFloat(A.x, out x, out y), x = 1, y= .23
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="integer">Integer.</param>
		/// <param name="floatingPoint">Floating point.</param>
		public static void SeperateFloat(float value, out int integer, out float floatingPoint){
			// The cast truncates toward zero, so -1.23 gives -1 and -0.23.
			integer = (int) value;
			floatingPoint = value - integer;
		}
	}
}
