using System;
using System.Data.Entity;
using System.Collections.Generic;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Windows.Forms;
using NPOI.HSSF.Util;

namespace Nagrada3
{
    public class Отчет11
    {
        public Отчет11()
        {
        }
    }

    /// <summary>
    /// Same options as Отчет10параметры, but selects executive authorities by int op_id.
    /// </summary>
    public class Отчет11параметры
    {
        public DateTime с;
        public DateTime по;
        /// <summary>
        /// Authorities to include, matched against Отчет11ОИВ.op_id.
        /// </summary>
        public List<int> op_id = new List<int>();
        public List<int> nagr_id = new List<int>();
        public bool разделять_категории;
        public bool печатать_отказано;
    }

    class Отчет11ОИВ
    {
        public int op_id;
        public string op_name;
        public List<Отчет11Награда> награды = new List<Отчет11Награда>();
    }

    class Отчет11Награда
    {
        public int nagr_id;
        public string nagr_name;
        /// <summary>
        /// Managers and employees are counted in separate fields.
        /// </summary>
        public int Руководители;
        public int Сотрудники;
    }
}
