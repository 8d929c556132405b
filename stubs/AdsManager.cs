// Stand-in for the ads plug-in: an empty behaviour. Ads are not rebuilt.
using UnityEngine;

public class AdsManager : MonoBehaviour { }
