namespace FennoNo { }
