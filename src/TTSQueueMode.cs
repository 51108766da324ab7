/*
 * Declares a two-member queue mode enumeration; Flush is 0 and therefore the default value.
 */
using UnityEngine;

public enum TTSQueueMode
{
	Flush,
	Add
}
