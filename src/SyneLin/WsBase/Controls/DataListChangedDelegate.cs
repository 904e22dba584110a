/*
 * Delegate for a change in a list, giving the list id and one DataChangedEventArg.Rec.
 */
using SyneLin.Common;

namespace SyneLin.WsBase.Controls;

public delegate void DataListChangedDelegate(string listId, DataChangedEventArg.Rec arg);
