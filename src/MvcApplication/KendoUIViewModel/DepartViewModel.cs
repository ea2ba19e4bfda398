/*
 * Holds department screen data with no behaviour. A DepartViewModel carries a list of
 * ControlViewModel entries, and each entry groups a DeptViewModel, an integer code, a name, a
 * read-only flag and a dbEmployee entity. Every property only reads or writes its own backing
 * field.
 */
namespace MvcApplication.KendoUIViewModel
{
    using System.Collections.Generic;
    using RENRIRA.Web45.Code.Entity;

    public class DepartViewModel
    {
        /// <summary>
        /// No constructor sets this, so Controls is null until a list is assigned.
        /// </summary>
        private List<ControlViewModel> _controls;

        public List<ControlViewModel> Controls
        {
            get { return _controls; }
            set { _controls = value; }
        }
    }

    public class ControlViewModel
    {
        private DeptViewModel _item;

        public DeptViewModel item
        {
            get { return _item; }
            set { _item = value; }
        }

        private int _code;

        public int Code
        {
            get { return _code; }
            set { _code = value; }
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private bool _isReadOnly;

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { _isReadOnly = value; }
        }

        private dbEmployee _dbEmployee;

        public dbEmployee DbEmployee
        {
            get { return _dbEmployee; }
            set { _dbEmployee = value; }
        }
    }
}
