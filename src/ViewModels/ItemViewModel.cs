/*
 * One drawn bingo number with the time it was drawn. Each setter raises PropertyChanged only when
 * the value actually changes, so assigning the same value causes no UI update.
 */
using System;
using BingoOnTheGo.ViewModels;

namespace BingoOnTheGo.ViewModels
{
    public class ItemViewModel : ViewModelBase
    {
        private int bingoValue;
        private DateTime timeStamp;

        public int BingoValue
        {
            get { return bingoValue; }
            set
            {
                if(value != bingoValue)
                {
                    bingoValue = value;
                    NotifyPropertyChanged("BingoValue");
                }
            }
        }
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set
            {
                if(value != timeStamp)
                {
                    timeStamp = value;
                    NotifyPropertyChanged("TimeStamp");
                }
            }
        }
    }
}
