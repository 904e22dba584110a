namespace Pure.Model { }
