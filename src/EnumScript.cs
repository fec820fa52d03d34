/*
 * Logs the integer behind an enum member once at start, then on every frame picks a random day
 * number and prints a matching line.
 */
using UnityEngine;

public class EnumScript : MonoBehaviour {

	private enum Day{
		sat,
		sund,
		mondy,
		tuesday,
		wednesday,
		thursday,
		friday,
	}
	private enum longForlongvalues{
		/// <summary>
		/// Later members count up from this one, so feb is 10001 and april is 10003.
		/// </summary>
		jan=10000,
		feb,
		march,
		april,
	}
	private int myEnumValues;
	void Start () {
		myEnumValues =(int)Day.sat;
		print(myEnumValues);
	}

	void Update () {
		// The integer overload excludes the maximum, so values run 0 to 6, matching sat through
		// friday.
		myEnumValues=Random.Range(0,7);

		switch (myEnumValues) {
		case (int)Day.sat:
			print("this is saturday "+myEnumValues);
			break;
		case (int)Day.sund:
			print("this is sunday "+ myEnumValues);
			break;
		case (int)Day.mondy:
			print("this is monday "+ myEnumValues);
			break;
		case (int)Day.tuesday:
			print("this is tuesday "+ myEnumValues);
			break;
		case (int)Day.wednesday:
			print("this is wednesday "+ myEnumValues);
			break;
		case (int)Day.thursday:
			print("this is thursday "+ myEnumValues);
			break;
		case (int)Day.friday:
			print("this is friday "+ myEnumValues);
			break;
			default:
				break;
		}

	
	}
}
