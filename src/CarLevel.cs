/*
 * Orders car levels from C, valued 0, up to SSS, valued 5.
 */
using UnityEngine;

public enum CarLevel {
	C,
	B,
	A,
	S,
	SS,
	SSS
}
