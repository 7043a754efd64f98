/*
 * Starts an image upload from a chosen source type.
 */
using UnityEngine;

public interface IUploadImageManager
{
    void begin(UploadImageManager.SourceType type);
}
