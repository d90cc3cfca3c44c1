/*
 * Groups the subunits of one unit for a grouped list. The collection itself holds the subunit
 * items passed in, and UnitCd, UnitName and SubUnits are copied from the unit info. BackColor and
 * UnitOpenIconSource raise PropertyChanged on every set, so a bound header can restyle itself.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Graphics;

namespace jp.co.zenvilia.JukenKisoApp.Models.Data
{
    public class DispSubunitGroup : ObservableCollection<SubunitInfo>, INotifyPropertyChanged
    {

        public string UnitCd
        {
            get;
            set;
        }
        public string UnitName
        {
            get;
            set;
        }

        public List<SubunitInfo> SubUnits
        {
            get;
            set;
        }

        private Color _BackColor = Colors.Transparent;
        public Color BackColor
        {
            get { return _BackColor; }
            set
            {
                _BackColor = value;
                NotifyPropertyChanged();
            }
        }
        private ImageSource _UnitOpenIconSource = "icon_subunit_list_open";
        public ImageSource UnitOpenIconSource
        {
            get { return _UnitOpenIconSource; }
            set
            {
                _UnitOpenIconSource = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Declared here, together with the INotifyPropertyChanged listing, so the setters above
        /// can raise it directly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The items come from subunitData while SubUnits keeps unitInfo's own list, so the two can
        /// hold different sets when the caller passes a filtered collection.
        /// </summary>
        public DispSubunitGroup(UnitInfo unitInfo, ObservableCollection<SubunitInfo> subunitData) : base(subunitData)
        {
            this.UnitCd = unitInfo.UnitCd;
            this.UnitName = unitInfo.UnitName;
            this.SubUnits = unitInfo.Subunits;
        }

    }
}
