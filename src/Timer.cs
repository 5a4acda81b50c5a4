/*
 * Empty component: it declares no fields or methods, so attaching it adds nothing.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
}
