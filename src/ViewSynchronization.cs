/*
 * Lists three synchronization modes: off, reliable delta-compressed, and unreliable.
 */
using UnityEngine;

public enum ViewSynchronization { Off, ReliableDeltaCompressed, Unreliable }
