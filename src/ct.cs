/*
 * Declares an empty internal class ct with no members.
 */
using UnityEngine;



class ct{}
