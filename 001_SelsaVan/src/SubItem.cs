/*
 * Holds the descriptive fields of one sub-entry as strings that default to empty rather than null.
 * The empty finalizer does no cleanup.
 */
using System;

namespace SelsaVan
{
    public class SubItem
    {
        public string Name = "";
        public string Type = "";
        public string AccessRW = "";
        public string DefaultData = "";
        public string SubIdx = "";
        public string Comment = "";
        public string MaxValue = "";
        public string MinValue = "";

        public SubItem()
        {
        }

        ~SubItem()
        {
        }
    }
}
