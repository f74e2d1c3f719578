/*
 * Names the three payment options a value of this type can hold.
 */
using UnityEngine;

/// <summary>
/// Members get the default values 0, 1 and 2 in order.
/// </summary>
public enum PaymentMethod {
	SMS,
	GOOGLE_APP_IN,
	PAYPAL,
}
