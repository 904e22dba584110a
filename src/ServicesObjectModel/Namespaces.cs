namespace ServicesObjectModel { }
