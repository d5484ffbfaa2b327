using UnityEngine;

//! Marks a field the Inspector shows but does not let edit; the Inspector is the engine's.
public class ReadOnlyAttribute : PropertyAttribute { }
