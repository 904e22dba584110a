/*
 * Disposable session over a Stream with a ready flag and a decimal scale, which creates, acquires
 * and copies can items.
 */
using System;
using System.IO;

internal interface IStreamSession : IDisposable
{
	bool IsReady();

	void SetReady(bool value);

	Stream GetStream();

	can Create(aen item);

	can CreateWith(aen item, can parent);

	can Acquire();

	void SetScale(decimal scale);

	void Copy(can source, can target);
}
