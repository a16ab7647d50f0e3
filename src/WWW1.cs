/*
 * Callback signatures for posted text responses, downloaded textures and failure statistics
 * strings.
 */
using UnityEngine;

public delegate void WWWOnPacket(string postString, string responseString);

public delegate void WWWOnTexture(string imageName, Texture2D downloadTexture);

public delegate void WWWOnFailStatistics(string statistics);
