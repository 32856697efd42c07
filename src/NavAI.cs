/*
 * Empty behaviour; all it offers is the inherited enabled flag.
 */
using UnityEngine;

public class NavAI : MonoBehaviour
{
}
