/*
 * Declares a void callback type that takes one FSMState<EntityFSM> parameter named sender.
 */
using UnityEngine;

public delegate void EntityStateFunc( FSMState<EntityFSM> sender );
