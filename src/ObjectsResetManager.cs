/*
 * A scene-level singleton with no members of its own, reached through Instance.
 */
using UnityEngine;

public class ObjectsResetManager : SingletonForScripts<ObjectsResetManager> {
}
