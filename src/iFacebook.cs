/*
 * Session audience and login behavior constants, each starting at 0, so None and SSO_ONLY are the
 * default values.
 */
using UnityEngine;
public enum FacebookSessionDefaultAudience
{
	None,
	OnlyMe,
	Friends,
	Everyone
}
public enum FacebookSessionLoginBehavior
{
	SSO_ONLY,
	SSO_WITH_FALLBACK,
	SUPPRESS_SSO
}
