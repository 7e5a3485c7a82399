/*
 * Holds one static string-to-index map that stays null until some code assigns it.
 */
#region Using directives

using System;
using System.Collections.Generic;

#endregion

#region Class StringSwitchTable

internal static class StringSwitchTable
{
    #region Indices

    internal static Dictionary<String, int> Indices;

    #endregion
}

#endregion
