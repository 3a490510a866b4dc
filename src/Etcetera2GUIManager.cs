/*
 * Declares an empty GUI manager subclass of Prime31.MonoBehaviourGUI with no members.
 */
using UnityEngine;

public class Etcetera2GUIManager : Prime31.MonoBehaviourGUI
{}
